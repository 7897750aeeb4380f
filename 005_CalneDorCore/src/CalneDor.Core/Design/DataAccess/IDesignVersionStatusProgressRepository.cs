/*
 * Contract for status progress records. The asynchronous list fetch takes a short design version
 * status id, while insert, update and delete are synchronous, and delete uses an int id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IDesignVersionStatusProgressRepository
  {
    Task<IList<DesignVersionStatusProgressDTO>> FetchListAsync(short designVersionStatusId);
    DesignVersionStatusProgressDTO Insert(DesignVersionStatusProgressDTO data);
    DesignVersionStatusProgressDTO Update(DesignVersionStatusProgressDTO data);
    void Delete(int designVersionStatusProgressId);
  }
}
