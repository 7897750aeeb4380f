/*
 * Defines the C# projects category as a child of the BUILT_IN_PROJECTS category, with a Sequence
 * of 1. GetDefinition builds a new definition object on each call.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.CSharp
{
  internal class Category: IArtefactTemplateCategoryDefinitionFactory
  {
    /// <summary>
    /// The class library templates in this namespace refer to this code as Category.CategoryCode.
    /// </summary>
    public const string CategoryCode = "PROJECTS_CSHARP";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
      return new ArtefactTemplateCategoryDefinition
      {
        ArtefactTemplateCategoryCode = CategoryCode,
        ArtefactTemplateCategoryName = "C#",
        ParentArtefactTemplateCategoryCode = "BUILT_IN_PROJECTS",
        Sequence = 1,
      };
    }
  }
}
