/*
 * Carries one available upgrade's reference and its run-order sequence between layers.
 */
using System;

namespace CalneDor.Core.Initialisation.DataAccess
{
    [Serializable]
    public class AvailableUpgradeDTO
    {
        public string UpgradeReference { get; set; }
        public int Sequence { get; set; }
    }
}
