/*
 * Registers the minified Bootstrap stylesheet template, output as bootstrap.min.css. It is filed
 * directly in the CSS category and needs no data structure.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.CSS
{
    internal class BootstrapMinCSS : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-CSS-BOOTSTRAP_MIN";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // Category here is the UI.CSS Category (ITEMS_UI_CSS), because this class sits in
            // UI.CSS rather than in a Blazor sub-namespace. With css as the folder value, the
            // output is css\bootstrap.min.css.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Bootstrap (Minified)",
                ArtefactTemplateDescription = "Bootstrap style sheet",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.CSS.BootstrapMinCSS.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "bootstrap.min.css",
                ArtefactSummaryTemplate = "The bootstrap CSS framework, to offer assistance with basic layout tasks on a mobile-first, responsive website",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = "UTF8",
                ArtefactTemplateCategoryCode = Category.CategoryCode
            };
        }
    }
}
