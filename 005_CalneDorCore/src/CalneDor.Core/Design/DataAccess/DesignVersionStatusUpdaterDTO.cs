/*
 * Serializable carrier for changing a design version's status, holding the target status id, audit
 * stamp and a Success flag.
 */
using System;
namespace CalneDor.Core.Design.DataAccess
{
    [Serializable]
    public class DesignVersionStatusUpdaterDTO
    {
        public int DesignVersionId { get; set; }
        public short DesignVersionStatusId { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string UpdatedBy { get; set; }
        public bool Success { get; set; }
    }
}
