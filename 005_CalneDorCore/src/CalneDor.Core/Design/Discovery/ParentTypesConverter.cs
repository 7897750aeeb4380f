using System;
namespace CalneDor.Core.Design.Discovery
{
    public static class ParentTypesConverter
    {
        /// <summary>
        /// Returns the given type's flag together with the flags of every type above it, in the
        /// order Solution, Project, Folder, Item. Item maps to All.
        /// </summary>
        public static ParentTypes FromMinimumArtefactType(ArtefactTypes minimumArtefactType)
        {
            switch (minimumArtefactType)
            {
                case ArtefactTypes.Item:
                    return ParentTypes.All;
                
                case ArtefactTypes.Folder:
                    return (ParentTypes.Solution | ParentTypes.Project | ParentTypes.Folder);

                // Example: Project yields Solution|Project, so a Folder flag would not be part of
                // the result.
                case ArtefactTypes.Project:
                    return (ParentTypes.Solution | ParentTypes.Project);

                case ArtefactTypes.Solution:
                    return ParentTypes.Solution;

                default:
                    // Any value outside the four handled types throws instead of returning an
                    // empty set.
                    string msg = String.Format("Logic error: requested artefact type '{0}' not recognised!", minimumArtefactType);
                    throw new ArgumentOutOfRangeException("minimumArtefactType", msg);
            }
            
        }
    }
}
