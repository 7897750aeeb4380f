/*
 * A read-only artefact tree node exposing an id, name, type and summary, plus a collection of
 * child nodes.
 */
namespace CalneDor.Core.Design
{
  public interface IArtefactTreeNode
  {
    int ArtefactId { get; }
    string ArtefactName { get; }
    ArtefactTypes ArtefactType { get; }
    string ArtefactSummary { get; }

    IArtefactTreeNodes Children { get; }

  }
}
