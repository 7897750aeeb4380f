/*
 * Async data-access contract for potential risk records. It can list all records, fetch one by int
 * id, insert or update a DTO and get a DTO back, or delete by id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Settings.PotentialRisks.DataAccess
{
    public interface IPotentialRiskRepository
    {
        Task<IList<PotentialRiskDTO>> FetchListAsync();

        Task<PotentialRiskDTO> FetchAsync(int potentialRiskId);

        Task<PotentialRiskDTO> InsertAsync(PotentialRiskDTO data);

        Task<PotentialRiskDTO> UpdateAsync(PotentialRiskDTO data);

        Task DeleteAsync(int potentialRiskId);
    }
}
