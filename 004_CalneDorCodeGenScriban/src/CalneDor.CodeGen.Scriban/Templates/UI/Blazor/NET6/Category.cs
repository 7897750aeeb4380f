/*
 * Defines the .NET 6 category under ITEMS-UI-BLAZOR. It holds the layout, navigation and
 * stylesheet templates of this namespace and is the parent of the WASM category.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS-UI-BLAZOR-NET6";
        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            // The parent code matches the Blazor category's CategoryCode literal, so the two are
            // linked by text rather than by type.
            return new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = ".NET 6",
                ParentArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR",
                Sequence = 2
            };
        }
    }
}
