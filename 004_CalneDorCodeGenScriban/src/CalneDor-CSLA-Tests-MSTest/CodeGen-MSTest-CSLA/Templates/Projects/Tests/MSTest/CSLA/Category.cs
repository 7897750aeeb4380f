/*
 * Defines a CSLA category beneath the MSTest category, with a Sequence of 3. The full chain from
 * here is PROJECTS_TESTS_MSTEST_CSLA, then PROJECTS_TESTS_MSTEST, then PROJECTS_TESTS, then
 * BUILT_IN_PROJECTS.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.Tests.MSTest.CSLA
{
  internal class Category : IArtefactTemplateCategoryDefinitionFactory
  {
    /// <summary>
    /// Used as Category.CategoryCode by both CSLA test project templates in this namespace.
    /// </summary>
    public const string CategoryCode = "PROJECTS_TESTS_MSTEST_CSLA";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
      return new ArtefactTemplateCategoryDefinition
      {
        ArtefactTemplateCategoryCode = CategoryCode,
        ArtefactTemplateCategoryName = "CSLA",
        ParentArtefactTemplateCategoryCode = "PROJECTS_TESTS_MSTEST",
        Sequence = 3,
      };
    }
  }
}
