/*
 * Contract for naming convention records keyed by short ids, with an unfiltered list fetch and
 * asynchronous fetch, insert, update and delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Languages.DataAccess
{
  public interface INamingConventionRepository
  {
    Task<IList<NamingConventionDTO>> FetchListAsync();
    Task<NamingConventionDTO> FetchAsync(short namingConventionId);
    Task<NamingConventionDTO> InsertAsync(NamingConventionDTO data);
    Task<NamingConventionDTO> UpdateAsync(NamingConventionDTO data);
    Task DeleteAsync(short namingConventionId);
  }
}
