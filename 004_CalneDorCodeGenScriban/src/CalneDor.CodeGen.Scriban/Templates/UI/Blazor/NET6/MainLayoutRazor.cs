/*
 * Registers the .NET 6 Blazor layout component template. It has the fixed output name
 * MainLayout.razor, needs no data structure and has DefaultIsEnabled set to false.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6
{
    internal class MainLayoutRazor : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-MAIN_LAYOUT_RAZOR";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // Category here resolves to the NET6 Category in this namespace, not the Blazor one
            // above it, because C# looks in the nearest enclosing namespace first. The output path
            // follows the same OutputFolder-plus-name form as the other item templates.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Blazor Layout",
                ArtefactTemplateDescription = "A Blazor Layout Component, for Basic Layout",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.MainLayout.razor.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "MainLayout.razor",
                ArtefactSummaryTemplate = "A Blazor layout component, used for common layout scenarios",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = "UTF8",
                ArtefactTemplateCategoryCode = Category.CategoryCode,
                DefaultIsEnabled = false
            };
        }
    }
}
