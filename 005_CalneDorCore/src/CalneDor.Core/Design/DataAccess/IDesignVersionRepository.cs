/*
 * Contract for design version persistence. The list fetch filters by design id and a short status
 * id, with asynchronous fetch, insert, update and delete by version id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IDesignVersionRepository
  {
    Task<IList<DesignVersionDTO>> FetchListAsync(int designId, short designVersionStatusId);
    Task<DesignVersionDTO> FetchAsync(int designVersionId);
    Task<DesignVersionDTO> InsertAsync(DesignVersionDTO data);
    Task<DesignVersionDTO> UpdateAsync(DesignVersionDTO data);
    Task DeleteAsync(int designVersionId);
  }
}
