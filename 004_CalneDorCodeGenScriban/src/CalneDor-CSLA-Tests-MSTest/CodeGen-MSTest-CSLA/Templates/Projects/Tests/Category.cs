/*
 * Defines the Tests projects category under BUILT_IN_PROJECTS, with a Sequence of 3. The MSTest
 * category below names it as its parent.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.Tests
{
  internal class Category : IArtefactTemplateCategoryDefinitionFactory
  {
    /// <summary>
    /// The MSTest category uses this value as the literal PROJECTS_TESTS, so a change here must be
    /// repeated there.
    /// </summary>
    public const string CategoryCode = "PROJECTS_TESTS";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
      return new ArtefactTemplateCategoryDefinition
      {
        ArtefactTemplateCategoryCode = CategoryCode,
        ArtefactTemplateCategoryName = "Tests",
        ParentArtefactTemplateCategoryCode = "BUILT_IN_PROJECTS",
        Sequence = 3,
      };
    }
  }
}
