/*
 * Defines the top-level Tests category under "BUILT_IN-ITEMS" with Sequence 4, and builds a new
 * definition each call.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Tests
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// The MSTest category names this string as its parent, so the two literals must stay
        /// equal.
        /// </summary>
        public const string CategoryCode = "ITEMS-TESTS";

        public ArtefactTemplateCategoryDefinition GetDefinition() =>
            new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "Tests",
                ParentArtefactTemplateCategoryCode = "BUILT_IN-ITEMS",
                Sequence = 4
            };
    }
}
