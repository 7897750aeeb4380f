namespace CalneDor.Core.Design
{
    /// <summary>
    /// Summary data for artefacts.
    /// </summary>
    public class ArtefactInfo
    {
        /// <summary>
        /// Gets the unique id of the artefact.
        /// </summary>
        /// <value>An integer value.</value>
        public int ArtefactId { get; set; }

        /// <summary>
        /// Gets or sets the unique artefact name within the project.
        /// </summary>
        public string ArtefactName { get; set; }

        /// <summary>
        /// Gets or sets the artefact type, as defined externally and stored within the system.
        /// </summary>
        public ArtefactTypes ArtefactType { get; set; }
    }
}
