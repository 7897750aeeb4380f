/*
 * Node of an artefact tree carrying id, parent id, name, type and summary.
 */
using System.Collections.Generic;
namespace CalneDor.Core.Design.DataAccess
{
    public class ArtefactTreeNodeDTO
    {
        /// <summary>
        /// Created empty with each node; the reference cannot be replaced from outside, so nodes
        /// are attached by adding to it.
        /// </summary>
        public IList<ArtefactTreeNodeDTO> Children { get; private set; } = new List<ArtefactTreeNodeDTO>();

        public int ArtefactId { get; set; }
        public int ParentArtefactId { get; set; }
        public string ArtefactName { get; set; }
        public ArtefactTypes ArtefactType { get; set; }
        public string ArtefactSummary { get; set; }
    }
}
