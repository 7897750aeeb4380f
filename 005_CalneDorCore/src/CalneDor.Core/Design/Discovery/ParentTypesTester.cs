namespace CalneDor.Core.Design.Discovery
{
    public static class ParentTypesTester
    {
        public static bool Contains(ParentTypes requiredTypes, ArtefactTypes artefactType)
        {
            // Return true if the artefact type is any of the acceptable types specified.
            return (((byte)artefactType & (byte)requiredTypes) == (byte)artefactType);
        }
    }
}
