/*
 * Carries one data type, keyed by a short identifier, with its name and who created and last
 * updated it and when.
 */
using System;

namespace CalneDor.Core.Languages.DataAccess
{
    [Serializable]
    public class DataTypeDTO
    {
        public short DataTypeId { get; set; }

        public string DataTypeName { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
