/*
 * Opens a connection from the given string, runs one query, and returns one PermissionDTO per row
 * in the order SQL Server returns them.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace CalneDor.Persistence.MSSQL.DataAccess.Initialisation
{
    /// <summary>
    /// Lists the database permissions held by the account a connection string names.
    /// </summary>
    public class SQLPermissionRepository : ISQLPermissionRepository
    {
        public async Task<IReadOnlyList<PermissionDTO>> FetchListAsync(string connectionString)
        {
            var list = new List<PermissionDTO>();

            using (var connection = new SqlConnection(connectionString))
            {
                await connection.OpenAsync();
                using (var cmd = connection.CreateCommand())
                {
                    // sys.fn_my_permissions with NULL and 'DATABASE' reports the effective
                    // permissions of the connecting principal on the connection's current
                    // database, one row per permission.
                    cmd.CommandText = "SELECT permission_name AS PermissionName FROM sys.fn_my_permissions(NULL, 'DATABASE');";
                    cmd.CommandType = CommandType.Text;
                    using (var reader = await cmd.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            // Column 0 is the aliased PermissionName, the query's only column.
                            list.Add(new PermissionDTO { PermissionName = reader.GetString(0) });
                        }
                    }
                }
            }

            return list;
        }
    }
}
