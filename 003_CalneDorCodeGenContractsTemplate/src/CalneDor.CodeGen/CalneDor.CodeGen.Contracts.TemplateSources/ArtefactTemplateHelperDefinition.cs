/*
 * Pairs a template source code with a helper type code for one template.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  using System;

  [Serializable]
  public class ArtefactTemplateHelperDefinition
  {
    public string CodeGenTemplateSourceCode { get; set; }
    public string ArtefactTemplateHelperTypeCode { get; set; }
  }
}
