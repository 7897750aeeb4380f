/*
 * Defines the UI Orchestration category under MSTest with Sequence 2, after the CSLA sibling at 1.
 * It is the parent of the UI Orchestration CSLA category.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Tests.MSTest.UIOrchestration
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// FakeNavigator uses this code directly as its own category, as well as it serving as a
        /// parent code.
        /// </summary>
        public const string CategoryCode = "ITEMS-TESTS-MSTEST-UIORCHESTRATION";

        public ArtefactTemplateCategoryDefinition GetDefinition() =>
            new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "UI Orchestration",
                ParentArtefactTemplateCategoryCode = "ITEMS-TESTS-MSTEST",
                Sequence = 2
            };
    }
}
