/*
 * Contract for tag types keyed by short ids. It offers list, fetch, insert and update, but no
 * delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface ITagTypeRepository
  {
    Task<IList<TagTypeDTO>> FetchListAsync();
    Task<TagTypeDTO> FetchAsync(short tagTypeId);
    Task<TagTypeDTO> InsertAsync(TagTypeDTO data);
    Task<TagTypeDTO> UpdateAsync(TagTypeDTO data);
  }
}
