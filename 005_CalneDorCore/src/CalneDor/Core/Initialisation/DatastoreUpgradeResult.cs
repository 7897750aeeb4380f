/*
 * Holds the outcome of one upgrade step plus its failure messages; Failures starts empty, so
 * callers can add to it without a null check.
 */
using System;
using System.Collections.Generic;
using CalneDor.Core.Initialisation.DataAccess;

namespace CalneDor.Core.Initialisation
{
    [Serializable]
    public class DatastoreUpgradeResult
    {
        public UpgradeOutcomes Outcome { get; set; }
        public IList<DatastoreUpgradeFailure> Failures { get; private set; } = new List<DatastoreUpgradeFailure>();
    }
}
