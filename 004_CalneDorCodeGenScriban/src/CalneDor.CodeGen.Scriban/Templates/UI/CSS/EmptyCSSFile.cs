/*
 * Registers an empty stylesheet template that always outputs Empty.css. It is filed in the CSS
 * category and needs no data structure.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.CSS
{
    internal class EmptyCSSFile : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-CSS-EMPTY_CSS";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // Category resolves to the UI.CSS Category. The summary text matches the Site.css
            // templates, so only the name, description and path identify this one; a folder value
            // of css gives css\Empty.css.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Empty Stylesheet",
                ArtefactTemplateDescription = "An empty cascading style sheet",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.CSS.EmptyCSSFile.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "Empty.css",
                ArtefactSummaryTemplate = "A cascading style sheet, for defining styles and/or layout",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = "UTF8",
                ArtefactTemplateCategoryCode = Category.CategoryCode
            };
        }
    }
}
