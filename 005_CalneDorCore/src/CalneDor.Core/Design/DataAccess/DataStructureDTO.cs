/*
 * Carries one data structure record: its id, owning design version, name, two flags, and created
 * and updated audit values.
 */
using System;

namespace CalneDor.Core.Design.DataAccess
{
    /// <summary>
    /// Serializable allows runtime serialization of this plain property bag.
    /// </summary>
    [Serializable]
    public class DataStructureDTO
    {
        public int DataStructureId { get; set; }

        public int DesignVersionId { get; set; }

        public string DataStructureName { get; set; }

        public bool ContainsPII { get; set; }

        public bool IncludeAuditFields { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
