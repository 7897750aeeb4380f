using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Initialisation.DataAccess
{
  public interface IUpgradeHistoryRepository
  {
    Task<IList<UpgradeHistoryDTO>> FetchListAsync();

    // NB: As initialisation occurs before application start-up, the main connection
    // string used by the overall system may not be configured. Here, the connection
    // string is passed in the call, so that it can be called independently of stored
    // configuration or config files.
    Task<UpgradeHistoryDTO> RecordHistoryAsync(string connectionString, UpgradeHistoryDTO data);
  }
}
