/*
 * Checks that a connection string reaches a usable SQL Server database. It opens the connection,
 * asks the server for the current database name and its major product version, and turns the
 * answers into a DatastoreConnectionTestResults value. The checks run in a fixed order: a missing
 * version is reported before an old one, and an old version before a wrong database. Errors from
 * opening or querying the connection are not caught and reach the caller as exceptions.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Csla.Data;
using CalneDor.Core.Configuration;
using CalneDor.Core.Configuration.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Configuration
{
    public class DatastoreConnectionTestRepository : IDatastoreConnectionTestRepository
    {
        public async Task<DatastoreConnectionTestResults> TestConnectionAsync(string connectionString)
        {
            string actualDatabaseName = string.Empty;
            string serverVersionText = string.Empty;
            var builder = new SqlConnectionStringBuilder(connectionString);
            // The catalog named in the connection string, compared later with the name the server
            // reports.
            var expectedDatabaseName = builder.InitialCatalog;

            using (var connection = new SqlConnection(connectionString))
            {
                await connection.OpenAsync();
                using (var cmd = connection.CreateCommand())
                {
                    // Both values come back in a single row, so one read is enough to get the
                    // database name and the version.
                    cmd.CommandText = "SELECT DB_NAME() AS DatabaseName, SERVERPROPERTY('ProductMajorVersion') AS ProductMajorVersion";
                    cmd.CommandType = System.Data.CommandType.Text;
                    using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                    {
                        // If no row comes back, both strings stay empty and the result is
                        // NoVersionDetected. For example, version text "15" parses to 15, passes
                        // the check against 11 and moves on to the name comparison; "10" gives
                        // UnsupportedVersion; non-numeric text gives NoVersionDetected.
                        if (dr.Read())
                        {
                            // name of the database being connected to being same as configured
                            actualDatabaseName = dr.GetString("DatabaseName");
                            // check for product major versions - https://technet.microsoft.com/en-us/library/ms174396(v=sql.110).aspx 
                            serverVersionText = dr.GetString("ProductMajorVersion");
                        }
                    }

                    // did we receive a non-null ProductMajorVersion from SERVERPROPERTY
                    if (string.IsNullOrWhiteSpace(serverVersionText))
                        return DatastoreConnectionTestResults.NoVersionDetected;

                    // was the parse successful, get the ProductMajorVersion
                    if (!Int32.TryParse(serverVersionText, out int serverVersion))
                        return DatastoreConnectionTestResults.NoVersionDetected;

                    // is ProductMajorVersion old?
                    if (serverVersion < 11)
                        return DatastoreConnectionTestResults.UnsupportedVersion;

                    // now compare connection information to metadata
                    if (!actualDatabaseName.Equals(expectedDatabaseName, StringComparison.CurrentCultureIgnoreCase))
                        return DatastoreConnectionTestResults.IncorrectDatabase;
                }
            }

            // Reached only when the version parses, is at least 11, and the database name matches
            // without regard to case.
            return DatastoreConnectionTestResults.AllOk;
        }
    }
}
