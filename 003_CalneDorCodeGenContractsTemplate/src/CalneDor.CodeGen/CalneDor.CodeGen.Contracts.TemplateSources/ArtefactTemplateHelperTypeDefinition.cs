/*
 * Describes a helper type by its code, a known-as name and a full type name string.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  using System;

  [Serializable]
  public class ArtefactTemplateHelperTypeDefinition
  {
    public string ArtefactTemplateHelperTypeCode { get; set; }
    public string ArtefactTemplateHelperTypeKnownAsName { get; set; }
    public string ArtefactTemplateHelperTypeFullTypeName { get; set; }
  }
}
