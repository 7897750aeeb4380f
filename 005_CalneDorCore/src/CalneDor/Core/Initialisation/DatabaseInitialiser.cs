/*
 * Decides whether the datastore is ready: it checks configuration, then a test connection, then
 * asks the upgrade manager for outstanding upgrades, and returns the first blocking state it
 * finds. The checks run in that order so the upgrade lookup only happens once a reachable
 * datastore exists. If nothing blocks, the datastore counts as fully initialised.
 */
using System.Threading.Tasks;
using CalneDor.Core.Configuration;

namespace CalneDor.Core.Initialisation
{
    public class DatabaseInitialiser
    {
        private readonly AppConfigurationManager _configurationManager;
        private readonly DatastoreUpgradeManager _datastoreUpgradeManager;

        public DatabaseInitialiser(AppConfigurationManager configurationManager, DatastoreUpgradeManager datastoreUpgradeManager)
        {
            _configurationManager = configurationManager;
            _datastoreUpgradeManager = datastoreUpgradeManager;
        }

        public async Task<DatastoreInitialiserResults> InitialiseAsync()
        {
            if (_configurationManager.IsDatastoreConfigured() == false)
            {
                return DatastoreInitialiserResults.NoDatastoreConfigured;
            }

            // Only an exact Success result counts; every other connection test result is reported
            // as inaccessible.
            var connectionTestResult = await DataStoreConnectionTester
                .CanConnectAsync(_configurationManager.GetConnectionString("CalneDor"));
            if (connectionTestResult != DatastoreConnectionTestResults.Success)
            {
                return DatastoreInitialiserResults.DatastoreCouldNotBeAccessed;
            }

            /* Determine what upgrades have been performed and which ones have yet to be performed. */
            await _datastoreUpgradeManager.Initialise();

            /* Are there any outstanding upgrades yet to be performed? */
            if (_datastoreUpgradeManager.AreUpgradesRequired)
            {
                // The manager keeps the upgrade list it fetched, so a later PerformUpgradesAsync
                // on the same instance can apply those upgrades.
                return DatastoreInitialiserResults.DatastoreUpgradesRequired;
            }

            return DatastoreInitialiserResults.DatastoreFullyInitialised;
        }
    }
}
