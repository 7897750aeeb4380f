/*
 * Carries one allowed step between design version statuses. It holds a current and a next status
 * id, the next status's name and audit values.
 */
using System;

namespace CalneDor.Core.Design.DataAccess
{
    [Serializable]
    public class DesignVersionStatusProgressDTO
    {
        public int DesignVersionStatusProgressId { get; set; }

        public short CurrentDesignVersionStatusId { get; set; }

        public short NextDesignVersionStatusId { get; set; }

        /// <summary>
        /// The name is carried next to the id.
        /// </summary>
        public string NextDesignVersionStatusName { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
