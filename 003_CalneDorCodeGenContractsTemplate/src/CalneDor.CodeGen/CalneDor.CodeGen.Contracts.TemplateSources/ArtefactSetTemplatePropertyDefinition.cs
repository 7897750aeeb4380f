/*
 * Describes one set template property; by default it has an empty validation rules element, the
 * TEXTBOX editor code and Sequence 1.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  using System;

  [Serializable]
  public class ArtefactSetTemplatePropertyDefinition
  {
    public string PropertyName { get; set; } = "";
    public string PropertyFriendlyName { get; set; } = "";
    public string PropertyDescription { get; set; } = "";
    public string DefaultValueTemplate { get; set; } = "";
    public string ValidationRulesXML { get; set; } = "<ValidationRules />";
    /// <summary>
    /// Holds the same value as ArtefactSetPropertyEditorTypeCodes.TextBox, written here as a
    /// literal.
    /// </summary>
    public string EditorTypeCode { get; set; } = "TEXTBOX";
    public int Sequence { get; set; } = 1;
  }
}
