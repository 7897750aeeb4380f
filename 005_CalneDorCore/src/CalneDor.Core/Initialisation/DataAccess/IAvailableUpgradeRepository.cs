/*
 * Contract for listing available upgrades asynchronously, with no filter argument.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Initialisation.DataAccess
{
  public interface IAvailableUpgradeRepository
  {
    Task<IList<AvailableUpgradeDTO>> FetchListAsync();
  }
}
