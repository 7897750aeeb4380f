/*
 * Carries one recorded upgrade attempt; a reference counts as applied only when some record for it
 * has UpgradeOutcome Success.
 */
using System;

namespace CalneDor.Core.Initialisation.DataAccess
{
    [Serializable]
    public class UpgradeHistoryDTO
    {
        public int UpgradeHistoryId { get; set; }
        public string UpgradeReference { get; set; }
        public UpgradeOutcomes UpgradeOutcome { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
    }
}
