/*
 * Contract for finding, within an artefact tree, the parent artefact id of one artefact.
 */
namespace CalneDor.Core.Design.Discovery
{
  public interface IArtefactParentDiscoverer
  {
    int DiscoverParentArtefactId(IArtefactTreeNodes artefactTree, int currentArtefactId);
  }
}
