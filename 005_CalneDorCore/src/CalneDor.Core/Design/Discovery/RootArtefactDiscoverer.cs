namespace CalneDor.Core.Design.Discovery
{
    public class RootArtefactDiscoverer : IArtefactParentDiscoverer
    {       
        public int DiscoverParentArtefactId(IArtefactTreeNodes artefactTree, int currentArtefactId)
        {
            // A root solution doesn't have a valid parent.
            return 0;
        }
    }
}
