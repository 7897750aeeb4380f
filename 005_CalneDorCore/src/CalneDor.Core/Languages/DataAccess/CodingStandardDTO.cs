/*
 * Carries one coding standard's identifier and name, with who created and last updated it and
 * when.
 */
using System;

namespace CalneDor.Core.Languages.DataAccess
{
    [Serializable]
    public class CodingStandardDTO
    {
        public int CodingStandardId { get; set; }

        public string CodingStandardName { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
