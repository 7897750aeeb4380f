/*
 * Registers the stylesheet paired with NavMenu.razor. Its output is NavMenu.razor.css, it is
 * disabled by default and it is filed in the .NET 6 Blazor category.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6
{
    internal class NavMenuRazorCSS : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-UI-BLAZOR-NET6-NAV_MENU_RAZOR_CSS";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // Blazor CSS isolation links a .razor.css file to the component with the same base
            // name. When both resolve the same folder, for example Shared, the outputs sit
            // together as Shared\NavMenu.razor and Shared\NavMenu.razor.css.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "NavMenu Stylesheet",
                ArtefactTemplateDescription = "A cascading style sheet associated with the NavMenu component",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.NavMenuRazorCSS.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "NavMenu.razor.css",
                ArtefactSummaryTemplate = "A cascading style sheet, for defining styles and/or layout for the NavMenu component",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = "UTF8",
                ArtefactTemplateCategoryCode = Category.CategoryCode,
                DefaultIsEnabled = false
            };
        }
    }
}
