/*
 * Contract for tags, with an unfiltered list fetch and asynchronous fetch, insert, update and
 * delete by int id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface ITagRepository
  {
    Task<IList<TagDTO>> FetchListAsync();
    Task<TagDTO> FetchAsync(int tagId);
    Task<TagDTO> InsertAsync(TagDTO data);
    Task<TagDTO> UpdateAsync(TagDTO data);
    Task DeleteAsync(int tagId);
  }
}
