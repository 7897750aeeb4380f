/*
 * Carries one artefact set template: a code, a name and a description, the template source and
 * category it belongs to, and its order within that category, with who created and last changed it
 * and when.
 */
using System;

namespace CalneDor.Core.Templating.DataAccess
{
    [Serializable]
    public class ArtefactSetTemplateDTO
    {
        public int ArtefactSetTemplateId { get; set; }

        public string ArtefactSetTemplateCode { get; set; }

        public string ArtefactSetTemplateName { get; set; }

        public string ArtefactSetTemplateDescription { get; set; }

        public int CodeGenTemplateSourceId { get; set; }

        public int ArtefactSetTemplateCategoryId { get; set; }

        public int Sequence { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
