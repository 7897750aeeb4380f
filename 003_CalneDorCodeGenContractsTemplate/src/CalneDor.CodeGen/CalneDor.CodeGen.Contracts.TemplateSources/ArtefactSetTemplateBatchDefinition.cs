/*
 * Describes one batch of an artefact set template: a code, name and description, flags for whether
 * a parent or a data structure is required, a Sequence for ordering, and its members.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  using System;
  using System.Collections.Generic;

  [Serializable]
  public class ArtefactSetTemplateBatchDefinition
  {
    public string ArtefactSetTemplateBatchCode { get; set; } = string.Empty;
    public string ArtefactSetTemplateBatchName { get; set; } = string.Empty;
    public string ArtefactSetTemplateBatchDescription { get; set; } = string.Empty;
    public bool RequiresParent { get; set; }
    public bool RequiresDataStructure { get; set; }
    public int Sequence { get; set; }

    /// <summary>
    /// Starts empty and has a private setter, so callers add to this list rather than replace it.
    /// </summary>
    public IList<ArtefactSetTemplateBatchMemberDefinition> Members { get; private set; } = new List<ArtefactSetTemplateBatchMemberDefinition>();
  }
}
