/*
 * Registers the App.razor bootstrapping template for the .NET 6 WASM category. It is disabled by
 * default and needs no data structure.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM
{
    internal class AppRazor : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-WASM-APP_RAZOR";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // Category resolves to the WASM Category, the innermost namespace's type, so the
            // template sits under WASM, which sits under .NET 6. It is the only item template here
            // that sets Sequence, which it sets to 1.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "App.razor",
                ArtefactTemplateDescription = "A Blazor App Component, for App Bootstrapping",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM.App.razor.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "App.razor",
                ArtefactSummaryTemplate = "A Blazor App component, used for bootstrapping a Blazor app",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = "UTF8",
                ArtefactTemplateCategoryCode = Category.CategoryCode,
                DefaultIsEnabled = false,
                Sequence = 1
            };
        }
    }
}
