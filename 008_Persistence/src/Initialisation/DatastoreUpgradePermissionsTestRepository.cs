/*
 * Checks whether a connection string's account can run upgrades by fetching its permissions
 * through ISQLPermissionRepository and requiring eight named permissions. A SqlException while
 * fetching yields UnableToConnect, and the first missing permission yields
 * InsufficientPermissions. OK is returned only when all eight are present.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using CalneDor.Core.Initialisation;
using CalneDor.Core.Initialisation.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Initialisation
{
    public class DatastoreUpgradePermissionsTestRepository : IDatastoreUpgradePermissionsTestRepository
    {
        public DatastoreUpgradePermissionsTestRepository(ISQLPermissionRepository permissionRepository)
        {
            _permissionRepository = permissionRepository;
        }
        private readonly ISQLPermissionRepository _permissionRepository;

        public async Task<UpgradePermissionTestResults> TestUpgradePermissionsAsync(string connectionString)
        {
            IReadOnlyList<PermissionDTO> permissionsList;
            try
            {
                // Only SqlException is turned into a result; any other exception from the fetch
                // reaches the caller.
                permissionsList = await _permissionRepository.FetchListAsync(connectionString);
            }
            catch (SqlException)
            {
                return UpgradePermissionTestResults.UnableToConnect;
            }

            // Names are compared case-insensitively with the invariant culture, so "create table"
            // also satisfies this check. The order of the checks changes only which one stops
            // first, not the outcome.
            if (!permissionsList.Any(p => p.PermissionName.Equals("CREATE TABLE", StringComparison.InvariantCultureIgnoreCase)))
                return UpgradePermissionTestResults.InsufficientPermissions;

            //Check Database Permissions
            if (!permissionsList.Any(p => p.PermissionName.Equals("CREATE PROCEDURE", StringComparison.InvariantCultureIgnoreCase)))
                return UpgradePermissionTestResults.InsufficientPermissions;

            if (!permissionsList.Any(p => p.PermissionName.Equals("CREATE FUNCTION", StringComparison.InvariantCultureIgnoreCase)))
                return UpgradePermissionTestResults.InsufficientPermissions;

            if (!permissionsList.Any(p => p.PermissionName.Equals("CREATE TYPE", StringComparison.InvariantCultureIgnoreCase)))
                return UpgradePermissionTestResults.InsufficientPermissions;

            if (!permissionsList.Any(p => p.PermissionName.Equals("CREATE SCHEMA", StringComparison.InvariantCultureIgnoreCase)))
                return UpgradePermissionTestResults.InsufficientPermissions;

            if (!permissionsList.Any(p => p.PermissionName.Equals("CREATE DEFAULT", StringComparison.InvariantCultureIgnoreCase)))
                return UpgradePermissionTestResults.InsufficientPermissions;

            if (!permissionsList.Any(p => p.PermissionName.Equals("CREATE ROLE", StringComparison.InvariantCultureIgnoreCase)))
                return UpgradePermissionTestResults.InsufficientPermissions;

            // ALTER must match a permission name exactly, so a name such as "ALTER ANY SCHEMA"
            // does not count.
            if (!permissionsList.Any(p => p.PermissionName.Equals("ALTER", StringComparison.InvariantCultureIgnoreCase)))
                return UpgradePermissionTestResults.InsufficientPermissions;

            return UpgradePermissionTestResults.OK;
        }
    }
}
