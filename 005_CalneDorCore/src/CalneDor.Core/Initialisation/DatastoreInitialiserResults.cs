namespace CalneDor.Core.Initialisation
{
  /// <summary>
  /// Represents the results when a Datastore is opened and inspected, to determine
  /// the CalneDor core database state of the data store.
  /// </summary>
  public enum DatastoreInitialiserResults
  {
    NoDatastoreConfigured = 0,
    DatastoreCouldNotBeAccessed = 1,
    DatastoreUpgradesRequired = 2,
    DatastoreFullyInitialised = 3,

    ErrorsConfiguringDatastore = NoDatastoreConfigured,
    ErrorsInitialisingDatastore = DatastoreCouldNotBeAccessed
  }
}
