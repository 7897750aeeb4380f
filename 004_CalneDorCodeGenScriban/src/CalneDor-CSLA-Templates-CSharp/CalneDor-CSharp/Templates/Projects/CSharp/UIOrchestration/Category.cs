/*
 * Defines a UI Orchestration category beneath the C# projects category, with a Sequence of 2. The
 * parent is the literal PROJECTS_CSHARP, so it does not follow a change to that Category's
 * constant.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.CSharp.UIOrchestration
{
  internal class Category: IArtefactTemplateCategoryDefinitionFactory
  {
    /// <summary>
    /// Referenced by the UI orchestration .NET 6 library template in this namespace.
    /// </summary>
    public const string CategoryCode = "PROJECTS_CSHARP_UIORCH";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
      return new ArtefactTemplateCategoryDefinition
      {
        ArtefactTemplateCategoryCode = CategoryCode,
        ArtefactTemplateCategoryName = "UI Orchestration",
        ParentArtefactTemplateCategoryCode = "PROJECTS_CSHARP",
        Sequence = 2,
      };
    }
  }
}
