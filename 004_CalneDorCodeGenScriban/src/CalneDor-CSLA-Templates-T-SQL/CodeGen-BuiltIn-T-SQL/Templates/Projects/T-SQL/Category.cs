/*
 * Defines the T-SQL projects category as a child of BUILT_IN_PROJECTS, with a Sequence of 3. The
 * parent is given as a string literal.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.T_SQL
{
  internal class Category: IArtefactTemplateCategoryDefinitionFactory
  {
    /// <summary>
    /// The namespace below spells the folder name T-SQL as T_SQL, but this code keeps the hyphen.
    /// </summary>
    public const string CategoryCode = "PROJECTS_T-SQL";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
      return new ArtefactTemplateCategoryDefinition
      {
        ArtefactTemplateCategoryCode = CategoryCode,
        ArtefactTemplateCategoryName = "T-SQL",
        ParentArtefactTemplateCategoryCode = "BUILT_IN_PROJECTS",
        Sequence = 3,
      };
    }
  }
}
