/*
 * Defines the .NET Core 3.1 category beneath PROJECTS_UI_BLAZOR, with a Sequence of 1. The
 * non-CSLA Blazor Server template uses it directly, and the CSLA subcategory names its code as a
 * parent.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.UI.Blazor.NET3_1
{
  internal class Category: IArtefactTemplateCategoryDefinitionFactory
  {

    /// <summary>
    /// The CSLA Blazor category refers to this value by the literal PROJECTS_BLAZOR_NETCORE3_1, so
    /// changing it here needs the same change there.
    /// </summary>
    public const string CategoryCode = "PROJECTS_BLAZOR_NETCORE3_1";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
      return new ArtefactTemplateCategoryDefinition
      {
        ArtefactTemplateCategoryCode = CategoryCode,
        ArtefactTemplateCategoryName = ".NET Core 3.1",
        ParentArtefactTemplateCategoryCode = "PROJECTS_UI_BLAZOR",
        Sequence = 1,
      };
    }
  }
}
