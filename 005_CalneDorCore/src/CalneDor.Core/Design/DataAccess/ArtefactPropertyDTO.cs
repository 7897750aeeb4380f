/*
 * Serializable data carrier for one property value held by an artefact. It links the artefact to
 * its template property and carries the name, friendly name, description, editor type, current
 * value, validation rules as an XML string, and audit stamps.
 */
using System;
namespace CalneDor.Core.Design.DataAccess
{
    [Serializable()]
    public class ArtefactPropertyDTO
    {
        public int ArtefactPropertyId { get; set; }
        public int ArtefactId { get; set; }
        public int ArtefactTemplatePropertyId { get; set; }
        public string ArtefactPropertyName { get; set; }
        public string ArtefactPropertyFriendlyName { get; set; }
        public string ArtefactPropertyDescription { get; set; }
        public string ValidationRulesXML { get; set; }
        public ArtefactPropertyEditorTypes ArtefactPropertyEditorType { get; set; }
        public string ArtefactPropertyValue { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string UpdatedBy { get; set; }
    }
}
