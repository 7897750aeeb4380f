/*
 * Carries a link between one design and one tag, by their ids, with its own id and audit values.
 */
using System;

namespace CalneDor.Core.Design.DataAccess
{
    [Serializable]
    public class DesignTagDTO
    {
        public int DesignTagId { get; set; }

        public int DesignId { get; set; }

        public int TagId { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
