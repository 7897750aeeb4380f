/*
 * Carries one supporting reference of a design version as a description and a link, both plain
 * strings, with who created and last updated it and when.
 */
using System;

namespace CalneDor.Core.Design.DataAccess
{
    [Serializable]
    public class SupportingReferenceDTO
    {
        public int SupportingReferenceId { get; set; }

        public int DesignVersionId { get; set; }

        public string SupportingReferenceDescription { get; set; }

        public string SupportingReferenceLink { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
