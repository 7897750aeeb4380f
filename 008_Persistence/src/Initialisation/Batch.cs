/*
 * Holds one script batch and the line where its first non-blank line begins.
 */
using System;

namespace CalneDor.Persistence.MSSQL.DataAccess.Initialisation
{
    [Serializable()]
    internal class Batch
    {
        public int LineNumber { get; set; }
        public string BatchText { get; set; }

    }
}
