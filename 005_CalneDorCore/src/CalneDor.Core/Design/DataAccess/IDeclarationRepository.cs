/*
 * Contract for declaration persistence. Besides list fetch, single fetch and asynchronous insert,
 * update and delete, it fetches the first declaration of a given DeclarationTypes value within one
 * design version.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IDeclarationRepository
  {
    Task<IList<DeclarationDTO>> FetchListAsync(int designVersionId);
    Task<DeclarationDTO> FetchAsync(int declarationId);
    Task<DeclarationDTO> FetchFirstAsync(int designVersionId, DeclarationTypes declarationType);
    Task<DeclarationDTO> InsertAsync(DeclarationDTO data);
    Task<DeclarationDTO> UpdateAsync(DeclarationDTO data);
    Task DeleteAsync(int declarationId);
  }
}
