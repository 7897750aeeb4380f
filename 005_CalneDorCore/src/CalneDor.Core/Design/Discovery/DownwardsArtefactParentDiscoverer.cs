namespace CalneDor.Core.Design.Discovery
{
    public class DownwardsArtefactParentDiscoverer : IArtefactParentDiscoverer
    {
        private readonly ParentTypes _requiredTypes;

        public DownwardsArtefactParentDiscoverer(ParentTypes requiredTypes)
        {
            _requiredTypes = requiredTypes;
        }


        public int DiscoverParentArtefactId(IArtefactTreeNodes artefactTree, int artefactId)
        {
            int foundNode;

            // Work downwards through the artefact tree to see get the immediate parent data structure.
            foreach (IArtefactTreeNode node in artefactTree)
            {
                foundNode = TryGetMatchingNode(node, artefactId);
                // If we've found a match somewhere lower in the tree ....
                if (foundNode > (-1))
                    return foundNode;
            }

            // If we didn't find anything, report that no parent was found.
            return -1;
        }


        private int TryGetMatchingNode(IArtefactTreeNode node, int artefactId)
        {
            // Check the current artefact isn't in the node's subtree ... this way, an artefact cannot recursively self-refernce its children!
            if (!IsArtefactInHierarchy(node, artefactId))
                return (-1);
            
            // First, check to see if any of its children are a non-negative match first - as we want the closest possible parent.
            foreach (IArtefactTreeNode child in node.Children)
            {
                int childMatch = TryGetMatchingNode(child, artefactId);
                if (childMatch > (-1))
                    return childMatch;
            }

            // Now, check this node itself!
            var nodeTypes = (ParentTypes)node.ArtefactType;
            if ((nodeTypes & _requiredTypes) == nodeTypes)
                return node.ArtefactId;

            // If we've made it here, then we've found nothing suitable.
            return -1;
        }

        private bool IsArtefactInHierarchy(IArtefactTreeNode node, int artefactId)
        {
            if (node.ArtefactId == artefactId)
                return true;

            foreach (IArtefactTreeNode child in node.Children)
            {
                if (IsArtefactInHierarchy(child, artefactId))
                    return true;
            }

            return false;
        }
    }
}
