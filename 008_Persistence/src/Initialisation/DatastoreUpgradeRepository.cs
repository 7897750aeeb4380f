/*
 * Applies one upgrade in three steps. It turns the upgrade reference into an embedded resource
 * name and splits that script into batches with BatchListRetriever. It then runs the batches in
 * order on a single SqlConnection opened from the caller's connection string. The result starts as
 * Success and becomes Failure, with one recorded failure, when a batch fails; with no batches,
 * Success comes back unchanged.
 */
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using CalneDor.Core.Initialisation;
using CalneDor.Core.Initialisation.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Initialisation
{
    /// <summary>
    /// Performs an upgrade by running the batches of its embedded script, stopping at the first that fails.
    /// </summary>
    public class DatastoreUpgradeRepository : IDatastoreUpgradeRepository
    {
        public async Task<DatastoreUpgradeResult> PerformUpgradeAsync(string connectionString, RequiredUpgradeInfo upgradeToPerform)
        {
            var result = new DatastoreUpgradeResult { Outcome = UpgradeOutcomes.Success };

            var scriptRetriever = new EmbeddedScriptRetriever(UpgradeReferenceConverter.ToScriptResourceName(upgradeToPerform.UpgradeReference));
            var batches = await new BatchListRetriever(scriptRetriever).GetBatchListAsync();

            using (var connection = new SqlConnection(connectionString))
            {
                await connection.OpenAsync();
                foreach (var batch in batches)
                {
                    using (var cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = batch.BatchText;
                        cmd.CommandType = CommandType.Text;
                        try
                        {
                            await cmd.ExecuteNonQueryAsync();
                        }
                        catch (SqlException ex)
                        {
                            result.Outcome = UpgradeOutcomes.Failure;
                            result.Failures.Add(new DatastoreUpgradeFailure
                            {
                                FailureMessage = $"{upgradeToPerform.UpgradeReference}, batch at line {batch.LineNumber}: {ex.Message}"
                            });
                            return result;
                        }
                    }
                }
            }

            return result;
        }
    }
}
