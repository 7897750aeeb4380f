/*
 * Defines the "Items" category under Built In. Its CategoryCode is the parent link used by both
 * the C# and UI categories.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates
{
    internal class ItemsCategory
        : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "BUILT_IN-ITEMS";
        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            // Sequence 1 here, with Projects at 2 and Solutions at 3, gives the three children of
            // Built In distinct values.
            return new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "Items",
                ParentArtefactSetTemplateCategoryCode = BuiltInCategory.CategoryCode,
                Sequence = 1
            };
        }
    }
}
