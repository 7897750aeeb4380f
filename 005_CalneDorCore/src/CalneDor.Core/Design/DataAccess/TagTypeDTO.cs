/*
 * Carries one tag type, keyed by a short identifier, with a code and a display name and who
 * created and last changed it and when.
 */
using System;

namespace CalneDor.Core.Design.DataAccess
{
    [Serializable]
    public class TagTypeDTO
    {
        public short TagTypeId { get; set; }

        public string TagTypeCode { get; set; }

        public string TagTypeName { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
