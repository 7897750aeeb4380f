/*
 * Defines the MSTest category beneath the Tests category, with a Sequence of 3. The parent is the
 * literal PROJECTS_TESTS, and the CSLA test category names this code as its own parent.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.Tests.MSTest
{
  internal class Category : IArtefactTemplateCategoryDefinitionFactory
  {
    /// <summary>
    /// The MSTest CSLA category refers to this value as the literal PROJECTS_TESTS_MSTEST.
    /// </summary>
    public const string CategoryCode = "PROJECTS_TESTS_MSTEST";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
      return new ArtefactTemplateCategoryDefinition
      {
        ArtefactTemplateCategoryCode = CategoryCode,
        ArtefactTemplateCategoryName = "MSTest",
        ParentArtefactTemplateCategoryCode = "PROJECTS_TESTS",
        Sequence = 3,
      };
    }
  }
}
