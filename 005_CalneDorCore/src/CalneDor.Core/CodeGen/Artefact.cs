/*
 * Pairs a named artefact with its data structure and custom property bag.
 */
namespace CalneDor.Core.CodeGen
{
  public class Artefact
  {
    public string ArtefactName { get; set; }
    public DataStructure DataStructure { get; set; }
    public CustomProperties Properties { get; private set; } = new CustomProperties();
  }
}
