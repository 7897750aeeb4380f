/*
 * Describes an artefact set template: its identity strings, a category code, a Sequence that
 * defaults to 1, and the properties and batches that make it up.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  using System;
  using System.Collections.Generic;

  [Serializable]
  public class ArtefactSetTemplateDefinition
  {
    public string ArtefactSetTemplateCode { get; set; } = string.Empty;
    public string ArtefactSetTemplateName { get; set; } = string.Empty;
    public string ArtefactSetTemplateDescription { get; set; } = string.Empty;
    public string ArtefactSetTemplateCategoryCode { get; set; } = string.Empty;
    public int Sequence { get; set; } = 1;

    /// <summary>
    /// Both collections start empty and have private setters, so callers add items instead of
    /// replacing the lists.
    /// </summary>
    public IList<ArtefactSetTemplatePropertyDefinition> Properties { get; private set; } = new List<ArtefactSetTemplatePropertyDefinition>();
    public IList<ArtefactSetTemplateBatchDefinition> Batches { get; private set; } = new List<ArtefactSetTemplateBatchDefinition>();
  }
}
