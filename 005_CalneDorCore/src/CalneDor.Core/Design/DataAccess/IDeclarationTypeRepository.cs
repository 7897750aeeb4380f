/*
 * Contract for declaration type records keyed by short ids, with an unfiltered list fetch and
 * asynchronous fetch, insert, update and delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IDeclarationTypeRepository
  {
    Task<IList<DeclarationTypeDTO>> FetchListAsync();
    Task<DeclarationTypeDTO> FetchAsync(short declarationTypeId);
    Task<DeclarationTypeDTO> InsertAsync(DeclarationTypeDTO data);
    Task<DeclarationTypeDTO> UpdateAsync(DeclarationTypeDTO data);
    Task DeleteAsync(short declarationTypeId);
  }
}
