/*
 * Describes one artefact template parameter; the friendly name and default template start empty,
 * the validation rules start as an empty element, and the rest start null.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  public class ArtefactTemplatePropertyDefinition
  {
    public string ParameterName { get; set; }
    public string ParameterFriendlyName { get; set; } = string.Empty;
    public string ParameterDescription { get; set; }
    public string EditorTypeCode { get; set; }
    public string DefaultValueTemplate { get; set; } = string.Empty;
    public string ValidationRulesXML { get; set; } = "<ValidationRules />";
  }
}
