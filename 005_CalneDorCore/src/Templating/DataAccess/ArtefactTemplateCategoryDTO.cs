/*
 * Carries one artefact template category: a code, a name, its template source, the identifier of a
 * parent category of the same kind, separate active and enabled flags, and its order, plus
 * creation and update stamps.
 */
using System;

namespace CalneDor.Core.Templating.DataAccess
{
    [Serializable]
    public class ArtefactTemplateCategoryDTO
    {
        public int ArtefactTemplateCategoryId { get; set; }

        public string ArtefactTemplateCategoryCode { get; set; }

        public string ArtefactTemplateCategoryName { get; set; }

        public int CodeGenTemplateSourceId { get; set; }

        public int ParentArtefactTemplateCategoryId { get; set; }

        public bool IsActive { get; set; }

        public bool IsEnabled { get; set; }

        public int Sequence { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
