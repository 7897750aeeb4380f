/*
 * Registers a form layout stylesheet template that always outputs form.css. It needs no data
 * structure and belongs to the CSS Blazor category.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.CSS.Blazor
{
    internal class FormCSS : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-CSS-BLAZOR-FORM_CSS";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // Category resolves to the CSS Blazor category, not the UI Blazor one, because this
            // namespace is UI.CSS.Blazor. The output path joins an ancestor OutputFolder value
            // with form.css; with css as that value the result is css\form.css.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Form Layout Stylesheet",
                ArtefactTemplateDescription = "A cascading style sheet containing layout for forms",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.CSS.Blazor.Form.css.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "form.css",
                ArtefactSummaryTemplate = "A cascading style sheet, for defining styles and/or layout for forms",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = "UTF8",
                ArtefactTemplateCategoryCode = Category.CategoryCode
            };
        }
    }
}
