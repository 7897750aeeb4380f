/*
 * Overrides one named property of a batch member; there are no initializers, so unset values stay
 * null.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  using System;

  [Serializable]
  public class ArtefactSetTemplateBatchMemberPropertyOverrideDefinition
  {
    public string PropertyName { get; set; }
    public string DefaultValueTemplate { get; set; }
    public string ValidationRulesXML { get; set; }
  }
}
