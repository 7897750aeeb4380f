/*
 * Defines the UI category under BUILT_IN-ITEMS, which is the parent of the Blazor and CSS
 * categories.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS_UI";
        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            // Sequence is 3, and child categories refer to this one by the underscored code
            // ITEMS_UI.
            return new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "UI",
                ParentArtefactTemplateCategoryCode = "BUILT_IN-ITEMS",
                Sequence = 3
            };
        }
    }
}
