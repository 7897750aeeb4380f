/*
 * Describes a set template category by code, name, parent code and Sequence; all three strings
 * start empty rather than null.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  using System;

  [Serializable]
  public class ArtefactSetTemplateCategoryDefinition
  {
    public string ArtefactSetTemplateCategoryCode { get; set; } = string.Empty;
    public string ArtefactSetTemplateCategoryName { get; set; } = string.Empty;
    public string ParentArtefactSetTemplateCategoryCode { get; set; } = string.Empty;
    public int Sequence { get; set; }
  }
}
