/*
 * Contract for data structure persistence. It fetches lists per design version id and single
 * records by id, with asynchronous insert, update and delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IDataStructureRepository
  {
    Task<IList<DataStructureDTO>> FetchListAsync(int designVersionId);
    Task<DataStructureDTO> FetchAsync(int dataStructureId);
    Task<DataStructureDTO> InsertAsync(DataStructureDTO data);
    Task<DataStructureDTO> UpdateAsync(DataStructureDTO data);
    Task DeleteAsync(int dataStructureId);
  }
}
