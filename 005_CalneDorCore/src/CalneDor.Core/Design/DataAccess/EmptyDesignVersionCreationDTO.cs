/*
 * Carries the values for creating a design version with no source version. It has the same fields
 * as DesignVersionCreationDTO except SourceDesignVersionId, including the created id and Success
 * outcome fields.
 */
using System;

namespace CalneDor.Core.Design.DataAccess
{
    [Serializable]
    public class EmptyDesignVersionCreationDTO
    {
        public int DesignId { get; set; }

        public short DesignVersionStatusId { get; set; }

        public int MajorVersion { get; set; }

        public int MinorVersion { get; set; }

        public string CreationReason { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        public int CreatedDesignVersionId { get; set; }

        public bool Success { get; set; }
    }
}
