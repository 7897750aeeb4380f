/*
 * Contract for testing upgrade permissions against an explicit connection string, reporting an
 * UpgradePermissionTestResults value.
 */
using System.Threading.Tasks;

namespace CalneDor.Core.Initialisation.DataAccess
{
  public interface IDatastoreUpgradePermissionsTestRepository
  {
    Task<UpgradePermissionTestResults> TestUpgradePermissionsAsync(string connectionString);
  }
}
