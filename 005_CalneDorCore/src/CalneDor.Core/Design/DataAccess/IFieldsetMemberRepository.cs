/*
 * Contract for the members of one fieldset. The list fetch by fieldset id is asynchronous; insert,
 * update and delete are synchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IFieldsetMemberRepository
  {
    Task<IList<FieldsetMemberDTO>> FetchListAsync(int fieldsetId);
    FieldsetMemberDTO Insert(FieldsetMemberDTO data);
    FieldsetMemberDTO Update(FieldsetMemberDTO data);
    void Delete(int fieldsetMemberId);
  }
}
