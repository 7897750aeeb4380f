/*
 * Lists the upgrade scripts embedded in this assembly as AvailableUpgradeDTO items, giving each a
 * zero-based sequence by its place in name order. Only resources whose names start with the
 * scripts prefix and end with .sql are counted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CalneDor.Core.Initialisation.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Initialisation
{
    /// <summary>
    /// Defines a AvailableUpgrade
    /// </summary>
    public class AvailableUpgradeRepository : IAvailableUpgradeRepository
    {
        #region Data Access

        /// <summary>
        /// Loads the AvailableUpgradeDTO collection from the embedded upgrade scripts, in name order.
        /// </summary>
        public Task<IList<AvailableUpgradeDTO>> FetchListAsync()
        {
            IList<AvailableUpgradeDTO> list = new List<AvailableUpgradeDTO>();
            int x = 0;
            // Sorted with the default string comparer, so the sequence numbers follow
            // resource-name order.
            var files = Assembly.GetAssembly(typeof(AvailableUpgradeRepository)).GetManifestResourceNames().OrderBy(f => f);
            foreach (var file in files)
            {
                if (file.StartsWith("CalneDor.Persistence.MSSQL.DataAccess.Initialisation.Scripts.SQL") && file.EndsWith(".sql"))
                {
                    var AvailableUpgrade = new AvailableUpgradeDTO();
                    AvailableUpgrade.UpgradeReference = UpgradeReferenceConverter.ToUpgradeReference(file);
                    AvailableUpgrade.Sequence = x;
                    list.Add(AvailableUpgrade);
                    // x grows only for matching files, so sequence numbers stay contiguous: with a
                    // prefix P, the sorted names P.A.sql, P.B.txt and P.C.sql give A sequence 0
                    // and C sequence 1.
                    x++;
                }
            }
            // Nothing is awaited, so the finished list is wrapped in an already completed task.
            return Task.FromResult(list);
        }

        #endregion

        #region Support Code

        /// <summary>
        /// Defines the columns returned from the database
        /// </summary>
        private enum Fieldset : byte
        {
            All,
            LightweightList
        }

        #endregion
    }
}
