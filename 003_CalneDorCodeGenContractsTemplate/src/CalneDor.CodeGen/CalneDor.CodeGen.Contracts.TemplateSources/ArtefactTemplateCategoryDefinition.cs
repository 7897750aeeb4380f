/*
 * Describes an artefact template category; unlike the set category, its strings have no
 * initializers and start null, while DefaultIsEnabled starts true.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  public class ArtefactTemplateCategoryDefinition
  {
    public string ArtefactTemplateCategoryCode { get; set; }
    public string ArtefactTemplateCategoryName { get; set; }
    public string ParentArtefactTemplateCategoryCode { get; set; }
    public bool DefaultIsEnabled { get; set; } = true;
    public int Sequence { get; set; }
  }
}
