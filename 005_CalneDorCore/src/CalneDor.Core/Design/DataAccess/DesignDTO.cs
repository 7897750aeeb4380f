/*
 * Carries one design record: its id, name, owning system, latest design version id and audit
 * values.
 */
using System;

namespace CalneDor.Core.Design.DataAccess
{
    [Serializable]
    public class DesignDTO
    {
        public int DesignId { get; set; }

        public string DesignName { get; set; }

        public int SystemId { get; set; }

        /// <summary>
        /// Holds a design version id rather than a version object.
        /// </summary>
        public int LatestDesignVersionId { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
