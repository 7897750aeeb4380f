/*
 * Registers the stylesheet paired with MainLayout.razor. Its fixed name MainLayout.razor.css is
 * the component's file name with .css appended, and it is disabled by default like the other .NET
 * 6 layout files.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6
{
    internal class MainLayoutRazorCSS : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-UI-BLAZOR-NET6-MAIN_LAYOUT_RAZOR_CSS";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // Category resolves to the NET6 Category by nearest-namespace lookup, so this template
            // lands beside MainLayoutRazor; if OutputFolder gave Shared, the output would be
            // Shared\MainLayout.razor.css.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "MainLayout Stylesheet",
                ArtefactTemplateDescription = "A cascading style sheet associated with the MainLayout component",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.MainLayoutRazorCSS.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "MainLayout.razor.css",
                ArtefactSummaryTemplate = "A cascading style sheet, for defining styles and/or layout for the MainLayout component",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = "UTF8",
                ArtefactTemplateCategoryCode = Category.CategoryCode,
                DefaultIsEnabled = false
            };
        }
    }
}
