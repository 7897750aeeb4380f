/*
 * Looks up a database connection string by name through the app configuration manager and turns a
 * missing entry into an exception, so callers such as the repositories always receive a non-null
 * string.
 */
using System;
using CalneDor.Core.Configuration;

namespace CalneDor.Persistence.MSSQL.DataAccess
{
    public class ConnectionAddressManager
    {
        private readonly AppConfigurationManager _configurationManager;

        public ConnectionAddressManager(AppConfigurationManager configurationManager)
        {
            _configurationManager = configurationManager;
        }

        public string GetDBConnectionString(string databaseName)
        {
            string? connectionString = _configurationManager.GetConnectionString(databaseName);

            // A name with no configured entry throws ArgumentOutOfRangeException rather than
            // returning null.
            if (connectionString == null)
                throw new ArgumentOutOfRangeException("connectionString",
                    "The requested database name is not recognised!");

            return connectionString;
        }
    }
}
