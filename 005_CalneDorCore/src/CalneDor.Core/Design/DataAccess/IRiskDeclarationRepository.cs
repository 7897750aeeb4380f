/*
 * Contract for risk declaration persistence. It lists by design version id, and fetches, inserts,
 * updates and deletes single declarations asynchronously by risk declaration id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IRiskDeclarationRepository
  {
    Task<IList<RiskDeclarationDTO>> FetchListAsync(int designVersionId);
    Task<RiskDeclarationDTO> FetchAsync(int riskDeclarationId);
    Task<RiskDeclarationDTO> InsertAsync(RiskDeclarationDTO data);
    Task<RiskDeclarationDTO> UpdateAsync(RiskDeclarationDTO data);
    Task DeleteAsync(int riskDeclarationId);
  }
}
