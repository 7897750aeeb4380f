using System;
namespace CalneDor.Core.Design.Discovery
{
    public static class ArtefactParentDiscovererFactory
    {
        public static IArtefactParentDiscoverer CreateDiscoverer(ArtefactTypes currentArtefactType, ArtefactTypes newArtefactType)
        {
            // Build an appropriate parent discoverer based on the new artefact type being created.
            string msg;

            switch (newArtefactType)
            {               
                case ArtefactTypes.Item:
                    // An Item (e.g. an Artefact or DataStructure) can have Projects and Folders as owners.
                    return new DownwardsArtefactParentDiscoverer(ParentTypes.Project | ParentTypes.Folder);

                case ArtefactTypes.Folder:
                    // A Folder can have Projects and Folders as owners.
                    return new DownwardsArtefactParentDiscoverer(ParentTypes.Project | ParentTypes.Folder);

                case ArtefactTypes.Project:
                    // A project can only exist under a solution.
                    return new DownwardsArtefactParentDiscoverer(ParentTypes.Solution);

                case ArtefactTypes.Solution:
                    // A solution is always a root.
                    return new RootArtefactDiscoverer();

                default:
                    msg = String.Format("Unrecognised artefact type '{0}' requested!", newArtefactType);
                    throw new ArgumentOutOfRangeException("newArtefactType", msg);
            }
        }
    }
}
