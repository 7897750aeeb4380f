/*
 * Links one fieldset template to one field template by their identifiers, repeats the field
 * template's name, and gives the member's order, mirroring FieldsetMemberDTO at template level,
 * with audit stamps.
 */
using System;

namespace CalneDor.Core.Templating.DataStructures.DataAccess
{
    [Serializable]
    public class FieldsetMemberTemplateDTO
    {
        public int FieldsetMemberTemplateId { get; set; }

        public int FieldsetTemplateId { get; set; }

        public int FieldTemplateId { get; set; }

        public string FieldTemplateName { get; set; }

        public int Sequence { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
