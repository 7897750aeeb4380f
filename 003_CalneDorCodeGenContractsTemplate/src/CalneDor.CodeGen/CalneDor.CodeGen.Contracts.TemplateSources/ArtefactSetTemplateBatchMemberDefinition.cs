/*
 * Describes one member of a batch: the template source and artefact template it uses, an optional
 * name-override template, property overrides, and nested child members.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  using System;
  using System.Collections.Generic;

  [Serializable]
  public class ArtefactSetTemplateBatchMemberDefinition
  {
    public string ArtefactSetTemplateBatchMemberCode { get; set; } = string.Empty;
    public string CodeGenTemplateSourceCode { get; set; } = string.Empty;
    public bool EditDuringCreation { get; set; }
    public int Sequence { get; set; }
    public string ArtefactTemplateCode { get; set; } = string.Empty;
    public string ArtefactNameOverrideTemplate { get; set; } = string.Empty;

    public IList<ArtefactSetTemplateBatchMemberPropertyOverrideDefinition> PropertyOverrides { get; private set; } = new List<ArtefactSetTemplateBatchMemberPropertyOverrideDefinition>();
    /// <summary>
    /// Holds members of this same type, so members form a tree of any depth; like
    /// PropertyOverrides, it starts empty and cannot be reassigned from outside.
    /// </summary>
    public IList<ArtefactSetTemplateBatchMemberDefinition> Members { get; private set; } = new List<ArtefactSetTemplateBatchMemberDefinition>();
  }
}
