/*
 * Contract for design persistence. The list fetch filters by system id and by a short design
 * version status id, alongside asynchronous CRUD by design id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IDesignRepository
  {
    Task<IList<DesignDTO>> FetchListAsync(int systemId, short designVersionStatusId);
    Task<DesignDTO> FetchAsync(int designId);
    Task<DesignDTO> InsertAsync(DesignDTO data);
    Task<DesignDTO> UpdateAsync(DesignDTO data);
    Task DeleteAsync(int designId);
  }
}
