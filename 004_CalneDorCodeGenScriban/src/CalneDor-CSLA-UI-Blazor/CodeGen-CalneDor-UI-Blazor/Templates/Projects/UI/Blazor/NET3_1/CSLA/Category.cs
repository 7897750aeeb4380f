/*
 * Defines the CSLA subcategory under the .NET Core 3.1 Blazor category, with a Sequence of 1. The
 * Blazor Server, WASM and WASM host CSLA templates in this namespace file themselves here through
 * CategoryCode.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.UI.Blazor.NET3_1.CSLA
{
  internal class Category: IArtefactTemplateCategoryDefinitionFactory
  {

    /// <summary>
    /// The parent code PROJECTS_BLAZOR_NETCORE3_1 is written as a literal, so it must stay equal to
    /// the NET3_1 Category's constant.
    /// </summary>
    public const string CategoryCode = "PROJECTS_BLAZOR_NETCORE3_1_CSLA";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
      return new ArtefactTemplateCategoryDefinition
      {
        ArtefactTemplateCategoryCode = CategoryCode,
        ArtefactTemplateCategoryName = "CSLA",
        ParentArtefactTemplateCategoryCode = "PROJECTS_BLAZOR_NETCORE3_1",
        Sequence = 1
      };
    }
  }
}
