/*
 * Defines the "v5.5" category nested under the MSTest CSLA category. Its display name uses a dot
 * where the code suffix v5_5 uses an underscore.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Tests.MSTest.CSLA.v5_5
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// The Startup template repeats this string as its ArtefactTemplateCategoryCode, and that
        /// shared literal is the only link between them.
        /// </summary>
        public const string CategoryCode = "ITEMS-TESTS-MSTEST-CSLA-v5_5";

        public ArtefactTemplateCategoryDefinition GetDefinition() =>
            new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "v5.5",
                ParentArtefactTemplateCategoryCode = "ITEMS-TESTS-MSTEST-CSLA",
                Sequence = 1
            };
    }
}
