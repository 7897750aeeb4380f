/*
 * Carries one naming convention, keyed by a short identifier, with its name and who created and
 * last changed it and when.
 */
using System;

namespace CalneDor.Core.Languages.DataAccess
{
    [Serializable]
    public class NamingConventionDTO
    {
        public short NamingConventionId { get; set; }

        public string NamingConventionName { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
