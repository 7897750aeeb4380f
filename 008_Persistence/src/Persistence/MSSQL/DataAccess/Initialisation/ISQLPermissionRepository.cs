/*
 * Declares an asynchronous lookup that returns a read-only list of PermissionDTO for a given
 * connection string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Persistence.MSSQL.DataAccess.Initialisation
{
    public interface ISQLPermissionRepository
    {
        Task<IReadOnlyList<PermissionDTO>> FetchListAsync(string connectionString);
    }
}
