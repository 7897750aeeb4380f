/*
 * Serializable summary of one design version: its design, system and coding-standard ids, its
 * status id and name, whether code can be generated, the design name, major and minor version
 * numbers, and the reason it was created.
 */
using System;
namespace CalneDor.Core.Design.DataAccess
{
    [Serializable()]
    public class DesignVersionSummaryDTO
    {
        public int DesignVersionId { get; set; }
        public int DesignId { get; set; }
        public int SystemId { get; set; }
        public int CodingStandardId { get; set; }
        public short DesignVersionStatusId { get; set; }
        public string DesignVersionStatusName { get; set; }
        public bool CanGenerateCode { get; set; }
        public string DesignName { get; set; }        
        public int MajorVersion { get; set; }
        public int MinorVersion { get; set; }
        public string CreationReason { get; set; }
    }
}
