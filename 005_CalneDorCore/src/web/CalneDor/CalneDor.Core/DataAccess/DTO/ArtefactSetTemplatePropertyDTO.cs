/*
 * Carries one property definition of an artefact set template: its name, friendly name and
 * description, a default value template, the editor type used to edit it, a sequence and audit
 * stamps.
 */
using System;

namespace CalneDor.Core.Templating.DataAccess
{
    [Serializable]
    public class ArtefactSetTemplatePropertyDTO
    {
        public int ArtefactSetTemplatePropertyId { get; set; }

        public int ArtefactSetTemplateId { get; set; }

        public string PropertyName { get; set; }

        public string PropertyFriendlyName { get; set; }

        public string PropertyDescription { get; set; }

        public string DefaultValueTemplate { get; set; }

        /// <summary>
        /// Validation rules and allowed values are held as raw XML text; this type only stores them
        /// and parses nothing.
        /// </summary>
        public string ValidationRulesXML { get; set; }

        public string AllowedValuesXML { get; set; }

        public ArtefactSetPropertyEditorTypes ArtefactSetPropertyEditorType { get; set; }

        public int Sequence { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
