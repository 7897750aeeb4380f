/*
 * Carries one artefact set template category: a code, a name, the identifier of a parent category
 * of the same kind, the template source it comes from, separate active and enabled flags, and its
 * order among categories, plus audit stamps.
 */
using System;

namespace CalneDor.Core.Templating.DataAccess
{
    [Serializable]
    public class ArtefactSetTemplateCategoryDTO
    {
        public int ArtefactSetTemplateCategoryId { get; set; }

        public string ArtefactSetTemplateCategoryCode { get; set; }

        public string ArtefactSetTemplateCategoryName { get; set; }

        public int ParentArtefactSetTemplateCategoryId { get; set; }

        public int CodeGenTemplateSourceId { get; set; }

        public bool IsActive { get; set; }

        public bool IsEnabled { get; set; }

        public int Sequence { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
