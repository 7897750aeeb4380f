/*
 * Contract returning text that describes the everyday datastore permissions requirement.
 */
namespace CalneDor.Core.Initialisation.DataAccess
{
  public interface IDatastorePermissionsExplanation
  {
    string GetEverydayPermissionsRequirement();
  }
}
