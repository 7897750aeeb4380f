/*
 * Supplies a fixed sentence stating that everyday connections need an account in the UIRights
 * role.
 */
using CalneDor.Core.Initialisation.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Initialisation
{
    internal class DatastorePermissionsExplanation : IDatastorePermissionsExplanation
    {
        public string GetEverydayPermissionsRequirement()
        {
            return $"you must connect to the datastore using an account that is a member of the UIRights role.";
        }
    }
}
