/*
 * Registers a list layout stylesheet template that produces list.css. It is filed in the CSS
 * Blazor category and needs no data structure.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.CSS.Blazor
{
    internal class ListCSS : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-CSS-LIST_CSS";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // ListCSS and FormCSS share a category and an output pattern, and differ only in code,
            // names, path and file name; with css as the folder value this template gives
            // css\list.css.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "List Layout Stylesheet",
                ArtefactTemplateDescription = "A cascading style sheet containing layout for lists",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.CSS.Blazor.List.css.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "list.css",
                ArtefactSummaryTemplate = "A cascading style sheet, for defining styles and/or layout for list screens",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = "UTF8",
                ArtefactTemplateCategoryCode = Category.CategoryCode
            };
        }
    }
}
