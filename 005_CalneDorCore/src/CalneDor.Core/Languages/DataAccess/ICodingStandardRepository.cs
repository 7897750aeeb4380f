/*
 * Contract for coding standard persistence, with an unfiltered list fetch and asynchronous fetch,
 * insert, update and delete by coding standard id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Languages.DataAccess
{
  public interface ICodingStandardRepository
  {
    Task<IList<CodingStandardDTO>> FetchListAsync();
    Task<CodingStandardDTO> FetchAsync(int codingStandardId);
    Task<CodingStandardDTO> InsertAsync(CodingStandardDTO data);
    Task<CodingStandardDTO> UpdateAsync(CodingStandardDTO data);
    Task DeleteAsync(int codingStandardId);
  }
}
