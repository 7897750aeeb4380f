/*
 * Defines a CSLA category inside UI Orchestration tests. It shares the display name "CSLA" with
 * the MSTest CSLA category but has its own distinct code.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Tests.MSTest.UIOrchestration.CSLA
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// This is the parent code for both the v5.5 and v6.0 categories, which each repeat the
        /// literal.
        /// </summary>
        public const string CategoryCode = "ITEMS-TESTS-MSTEST-UIORCHESTRATION-CSLA";

        public ArtefactTemplateCategoryDefinition GetDefinition() =>
            new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "CSLA",
                ParentArtefactTemplateCategoryCode = "ITEMS-TESTS-MSTEST-UIORCHESTRATION",
                Sequence = 1
            };
    }
}
