/*
 * Describes one editable property of an artefact template: its name, friendly name and
 * description, a default value template, validation rules and allowed values each held as XML
 * text, the editor type shown for it, its order, and whether it is active, plus audit stamps.
 */
using System;

namespace CalneDor.Core.Templating.DataAccess
{
    [Serializable]
    public class ArtefactTemplatePropertyDTO
    {
        public int ArtefactTemplatePropertyId { get; set; }

        public int ArtefactTemplateId { get; set; }

        public string PropertyName { get; set; }

        public string PropertyFriendlyName { get; set; }

        public string PropertyDecription { get; set; }

        public string DefaultValueTemplate { get; set; }

        public string ValidationRulesXML { get; set; }

        public string AllowedValuesXML { get; set; }

        public ArtefactPropertyEditorTypes ArtefactPropertyEditorType { get; set; }

        public int Sequence { get; set; }

        public bool IsActive { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
