/*
 * Async data-access contract for system records, with the same shape: list all, fetch by systemId,
 * insert and update each returning a DTO, and delete by id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Systems.DataAccess
{
    public interface ISystemRepository
    {
        Task<IList<SystemDTO>> FetchListAsync();

        Task<SystemDTO> FetchAsync(int systemId);

        Task<SystemDTO> InsertAsync(SystemDTO data);

        Task<SystemDTO> UpdateAsync(SystemDTO data);

        Task DeleteAsync(int systemId);
    }
}
