/*
 * Defines the CSLA category for MSTest templates beneath "ITEMS-TESTS-MSTEST" with Sequence 1, and
 * builds a new definition on each call.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Tests.MSTest.CSLA
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// The v5.5 category copies this code as its parent rather than referencing the constant,
        /// so both must be edited together.
        /// </summary>
        public const string CategoryCode = "ITEMS-TESTS-MSTEST-CSLA";

        public ArtefactTemplateCategoryDefinition GetDefinition() =>
            new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "CSLA",
                ParentArtefactTemplateCategoryCode = "ITEMS-TESTS-MSTEST",
                Sequence = 1
            };
    }
}
