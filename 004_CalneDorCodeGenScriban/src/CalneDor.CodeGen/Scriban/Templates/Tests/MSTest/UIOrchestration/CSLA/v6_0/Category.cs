/*
 * Defines the v6.0 UI Orchestration CSLA category, a sibling of v5.5 with Sequence 2 under the
 * shared CSLA parent, and returns a new definition per call.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Tests.MSTest.UIOrchestration.CSLA.v6_0
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// The v6.0 ViewModelTests template files itself here by repeating this exact string.
        /// </summary>
        public const string CategoryCode = "ITEMS-TESTS-MSTEST-UIORCHESTRATION-CSLA-v6_0";

        public ArtefactTemplateCategoryDefinition GetDefinition() =>
            new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "v6.0",
                ParentArtefactTemplateCategoryCode = "ITEMS-TESTS-MSTEST-UIORCHESTRATION-CSLA",
                Sequence = 2
            };
    }
}
