/*
 * Contract for design version status records keyed by short ids. It offers an unfiltered list
 * fetch and asynchronous fetch, insert, update and delete, with insert and update each returning a
 * DTO.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IDesignVersionStatusRepository
  {
    Task<IList<DesignVersionStatusDTO>> FetchListAsync();
    Task<DesignVersionStatusDTO> FetchAsync(short designVersionStatusId);
    Task<DesignVersionStatusDTO> InsertAsync(DesignVersionStatusDTO data);
    Task<DesignVersionStatusDTO> UpdateAsync(DesignVersionStatusDTO data);
    Task DeleteAsync(short designVersionStatusId);
  }
}
