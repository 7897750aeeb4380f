/*
 * Contract for the tags on one design: an asynchronous list fetch by design id, plus synchronous
 * insert, update and delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IDesignTagRepository
  {
    Task<IList<DesignTagDTO>> FetchListAsync(int designId);
    DesignTagDTO Insert(DesignTagDTO data);
    DesignTagDTO Update(DesignTagDTO data);
    void Delete(int designTagId);
  }
}
