/*
 * Carries one artefact set template batch record as plain serializable properties: its code, name
 * and description, the owning template's id, two requirement flags, an active flag, a sequence for
 * ordering and created/updated audit stamps.
 */
using System;

namespace CalneDor.Core.Templating.DataAccess
{
    [Serializable]
    public class ArtefactSetTemplateBatchDTO
    {
        public int ArtefactSetTemplateBatchId { get; set; }

        public string ArtefactSetTemplateBatchCode { get; set; }

        public string ArtefactSetTemplateBatchName { get; set; }

        public string ArtefactSetTemplateBatchDescription { get; set; }

        public int ArtefactSetTemplateId { get; set; }

        public bool RequiresParent { get; set; }

        public bool RequiresDataStructure { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// Ordering value among batches; nothing in this type checks it for uniqueness or range.
        /// </summary>
        public int Sequence { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
