/*
 * Reads and appends upgrade history rows using inline SQL rather than stored procedures.
 * FetchListAsync reads through the configured "CalneDor" connection inside a scope from
 * TransactionScopeFactory and returns rows ordered by UpgradeHistoryId. RecordHistoryAsync opens
 * its own SqlConnection from a connection string the caller supplies. Outcomes cross the boundary
 * as int: they are written with a cast to int and read back with a cast to UpgradeOutcomes.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using CalneDor.Core.Initialisation;
using CalneDor.Core.Initialisation.DataAccess;
using Csla.Data;

namespace CalneDor.Persistence.MSSQL.DataAccess.Initialisation
{
    public class UpgradeHistoryRepository : IUpgradeHistoryRepository
    {
        private readonly ConnectionAddressManager _addressManager;

        public UpgradeHistoryRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        /// <summary>
        /// Loads the upgrade history; empty while the datastore holds none yet.
        /// </summary>
        public async Task<IList<UpgradeHistoryDTO>> FetchListAsync()
        {
            IList<UpgradeHistoryDTO> list = new List<UpgradeHistoryDTO>();

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false))
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        // The OBJECT_ID guard runs the SELECT only when the table exists. Before
                        // any upgrade has created it, the batch yields no result set, so the
                        // reader returns no rows and no error is raised.
                        cmd.CommandText = "IF OBJECT_ID(N'[dbo].[UpgradeHistory]', N'U') IS NOT NULL " +
                            "SELECT UpgradeHistoryId, UpgradeReference, UpgradeOutcome, CreatedAt, CreatedBy FROM [dbo].[UpgradeHistory] ORDER BY UpgradeHistoryId;";
                        cmd.CommandType = CommandType.Text;
                        using (var sdr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (sdr.Read())
                            {
                                list.Add(new UpgradeHistoryDTO
                                {
                                    UpgradeHistoryId = sdr.GetInt32("UpgradeHistoryId"),
                                    UpgradeReference = sdr.GetString("UpgradeReference"),
                                    UpgradeOutcome = (UpgradeOutcomes)sdr.GetInt32("UpgradeOutcome"),
                                    CreatedAt = sdr.GetDateTime("CreatedAt"),
                                    CreatedBy = sdr.GetString("CreatedBy")
                                });
                            }
                        }
                    }
                }
                // Completed only if reading finished without an exception.
                ts.Complete();
            }

            return list;
        }

        /// <summary>
        /// Inserts one row and returns the same DTO untouched; UpgradeHistoryId is not read back,
        /// so it keeps whatever the caller set.
        /// </summary>
        public async Task<UpgradeHistoryDTO> RecordHistoryAsync(string connectionString, UpgradeHistoryDTO data)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                await connection.OpenAsync();
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = "INSERT INTO [dbo].[UpgradeHistory] (UpgradeReference, UpgradeOutcome, CreatedAt, CreatedBy) " +
                        "VALUES (@UpgradeReference, @UpgradeOutcome, @CreatedAt, @CreatedBy);";
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.AddWithValue("@UpgradeReference", data.UpgradeReference);
                    // Stored as int, matching the cast FetchListAsync applies when reading.
                    cmd.Parameters.AddWithValue("@UpgradeOutcome", (int)data.UpgradeOutcome);
                    cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
                    cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
                    await cmd.ExecuteNonQueryAsync();
                }
            }

            return data;
        }
    }
}
