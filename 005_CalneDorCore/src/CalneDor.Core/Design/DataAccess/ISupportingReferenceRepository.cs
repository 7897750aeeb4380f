/*
 * Contract for supporting reference persistence. It lists by design version id, and fetches,
 * inserts, updates and deletes single references asynchronously by their own id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface ISupportingReferenceRepository
  {
    Task<IList<SupportingReferenceDTO>> FetchListAsync(int designVersionId);
    Task<SupportingReferenceDTO> FetchAsync(int supportingReferenceId);
    Task<SupportingReferenceDTO> InsertAsync(SupportingReferenceDTO data);
    Task<SupportingReferenceDTO> UpdateAsync(SupportingReferenceDTO data);
    Task DeleteAsync(int supportingReferenceId);
  }
}
