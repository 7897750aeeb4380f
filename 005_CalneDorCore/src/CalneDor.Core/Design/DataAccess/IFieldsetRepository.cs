/*
 * Contract for a data structure's fieldsets: an asynchronous list fetch by structure id, plus
 * synchronous insert, update and delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IFieldsetRepository
  {
    Task<IList<FieldsetDTO>> FetchListAsync(int dataStructureId);
    FieldsetDTO Insert(FieldsetDTO data);
    FieldsetDTO Update(FieldsetDTO data);
    void Delete(int fieldsetId);
  }
}
