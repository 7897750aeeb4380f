/*
 * Overrides one property of one member of an artefact set template batch, giving the property's
 * name and a default value template that replaces the property's own, with who created and last
 * changed it and when.
 */
using System;

namespace CalneDor.Core.Templating.DataAccess
{
    [Serializable]
    public class ArtefactSetTemplateBatchMemberPropertyOverrideDTO
    {
        public int ArtefactSetTemplateBatchMemberPropertyOverrideId { get; set; }

        public int ArtefactSetTemplateBatchMemberId { get; set; }

        public string PropertyName { get; set; }

        public string DefaultValueTemplate { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
