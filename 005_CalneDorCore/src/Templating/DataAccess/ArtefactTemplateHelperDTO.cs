/*
 * Links one artefact template to one helper type by their identifiers, with who created and last
 * updated the link and when.
 */
using System;

namespace CalneDor.Core.Templating.DataAccess
{
    [Serializable]
    public class ArtefactTemplateHelperDTO
    {
        public int ArtefactTemplateHelperId { get; set; }

        public int ArtefactTemplateId { get; set; }

        public int ArtefactTemplateHelperTypeId { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
