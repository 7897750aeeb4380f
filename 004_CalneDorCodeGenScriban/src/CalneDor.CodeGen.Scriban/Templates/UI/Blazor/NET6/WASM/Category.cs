/*
 * Defines the WASM category under ITEMS-UI-BLAZOR-NET6, which holds the AppRazor template.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS-UI-BLAZOR-NET6-WASM";
        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            // It is the only category here that sets DefaultIsEnabled, to false, and its order
            // value is Sequence 3.
            return new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "WASM",
                ParentArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6",
                DefaultIsEnabled = false,
                Sequence = 3
            };
        }
    }
}
