/*
 * Defines the MSTest category under Tests with Sequence 1, while its UI Orchestration sibling uses
 * 2.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Tests.MSTest
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// Both the CSLA and UI Orchestration categories copy this literal as their parent code.
        /// </summary>
        public const string CategoryCode = "ITEMS-TESTS-MSTEST";

        public ArtefactTemplateCategoryDefinition GetDefinition() =>
            new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "MSTest",
                ParentArtefactTemplateCategoryCode = "ITEMS-TESTS",
                Sequence = 1
            };
    }
}
