/*
 * Holds one failure message reported by an upgrade step or a history write.
 */
using System;

namespace CalneDor.Core.Initialisation
{
    [Serializable]
    public class DatastoreUpgradeFailure
    {
        public string FailureMessage { get; set; }
    }
}
