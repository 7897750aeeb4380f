/*
 * Registers the .NET Core 3.1 Site.css stylesheet template. It is filed in the NET3_1 category by
 * namespace lookup and needs no data structure.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.CSS.Blazor.NET3_1
{
    internal class SiteCSS : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-CSS-BLAZOR-SITE_CSS";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // Its display name and output name match the NET6 SiteCSS, which differs only by
            // TemplateCode, resource path and category; with wwwroot\css as the folder value, the
            // output is wwwroot\css\Site.css.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Site.css",
                ArtefactTemplateDescription = "A basic cascading style sheet for layout of a Blazor application",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.CSS.Blazor.NET3_1.SiteCSS.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "Site.css",
                ArtefactSummaryTemplate = "A cascading style sheet, for defining styles and/or layout",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = "UTF8",
                ArtefactTemplateCategoryCode = Category.CategoryCode
            };
        }
    }
}
