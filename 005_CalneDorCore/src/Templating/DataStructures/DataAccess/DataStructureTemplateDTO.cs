/*
 * Carries one data structure template: its name, whether it contains personally identifiable
 * information, whether audit fields are included, and who created and last changed it and when.
 */
using System;

namespace CalneDor.Core.Templating.DataStructures.DataAccess
{
    [Serializable]
    public class DataStructureTemplateDTO
    {
        public int DataStructureTemplateId { get; set; }

        public string DataStructureTemplateName { get; set; }

        public bool ContainsPII { get; set; }

        public bool IncludeAuditFields { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
