using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Settings.PotentialRisks.DataAccess
{
  public interface IPotentialMitigationRepository
  {
    Task<IList<PotentialMitigationDTO>> FetchListAsync(int potentialRiskId);
    PotentialMitigationDTO Insert(PotentialMitigationDTO data);
    PotentialMitigationDTO Update(PotentialMitigationDTO data);
    void Delete(int potentialMitigationId);
  }
}
