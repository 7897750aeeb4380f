/*
 * Contract for a data structure's fields: an asynchronous list fetch, plus synchronous insert,
 * update and delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IFieldRepository
  {
    Task<IList<FieldDTO>> FetchListAsync(int dataStructureId);
    FieldDTO Insert(FieldDTO data);
    FieldDTO Update(FieldDTO data);
    void Delete(int fieldId);
  }
}
