/*
 * Carries one design version status: a short id, code and name, a CanGenerateCode flag and audit
 * values.
 */
using System;

namespace CalneDor.Core.Design.DataAccess
{
    [Serializable]
    public class DesignVersionStatusDTO
    {
        public short DesignVersionStatusId { get; set; }

        public string DesignVersionStatusCode { get; set; }

        public string DesignVersionStatusName { get; set; }

        /// <summary>
        /// A per-status flag stored alongside the status code and name.
        /// </summary>
        public bool CanGenerateCode { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
