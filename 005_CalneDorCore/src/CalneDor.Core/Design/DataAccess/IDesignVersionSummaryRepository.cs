/*
 * Contract for fetching the summary of one design version by its id.
 */
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IDesignVersionSummaryRepository
  {
    Task<DesignVersionSummaryDTO> FetchAsync(int designVersionId);
  }
}
