/*
 * Links one fieldset to one field by their identifiers, repeats the field's name for display, and
 * gives the member's order within the fieldset, with creation and update stamps.
 */
using System;

namespace CalneDor.Core.Design.DataAccess
{
    [Serializable]
    public class FieldsetMemberDTO
    {
        public int FieldsetMemberId { get; set; }

        public int FieldsetId { get; set; }

        public int FieldId { get; set; }

        public string FieldName { get; set; }

        public int Sequence { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
