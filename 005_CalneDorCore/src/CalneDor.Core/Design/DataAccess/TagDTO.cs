/*
 * Carries one tag's name and its tag type, whose short identifier has the same type as the key of
 * TagTypeDTO, plus audit stamps.
 */
using System;

namespace CalneDor.Core.Design.DataAccess
{
    [Serializable]
    public class TagDTO
    {
        public int TagId { get; set; }

        public string TagName { get; set; }

        public short TagTypeId { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
