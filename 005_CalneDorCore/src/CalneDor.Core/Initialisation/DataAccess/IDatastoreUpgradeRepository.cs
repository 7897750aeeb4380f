/*
 * Contract for applying one required upgrade through an explicit connection string and returning
 * its DatastoreUpgradeResult.
 */
using System.Threading.Tasks;

namespace CalneDor.Core.Initialisation.DataAccess
{
  public interface IDatastoreUpgradeRepository
  {
    Task<DatastoreUpgradeResult> PerformUpgradeAsync(string connectionString, RequiredUpgradeInfo upgradeToPerform);
  }
}
