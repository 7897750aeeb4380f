/*
 * Serializable data carrier for one artefact record. It holds the artefact's ids and name, its
 * design version, type, parent, template and data-structure links with their names, summary and
 * details text, output naming template, generation behaviour, last-generated time, sequence and
 * audit stamps. It has no logic, and every member is a plain settable property.
 */
using System;
namespace CalneDor.Core.Design.DataAccess
{
    [Serializable()]
    public class ArtefactDTO
    {
        public int ArtefactId { get; set; }
        public int DesignVersionId { get; set; }
        public string ArtefactName { get; set; }
        public ArtefactTypes ArtefactType { get; set; }
        public int ParentArtefactId { get; set; }
        public string ParentArtefactName { get; set; }
        public int ArtefactTemplateId { get; set; }
        public string ArtefactTemplateName { get; set; }
        public int DataStructureId { get; set; }
        public string DataStructureName { get; set; }
        public string ArtefactSummary { get; set; }
        public string ArtefactDetails { get; set; }
        public string OutputNamingTemplate { get; set; }
        public GenerationBehaviours GenerationBehaviour { get; set; }
        public DateTime LastGeneratedAt { get; set; }
        public int Sequence { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string UpdatedBy { get; set; }
    }
}
