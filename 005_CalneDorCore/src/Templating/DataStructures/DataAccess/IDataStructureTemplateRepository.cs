/*
 * Async data access for data structure templates. The list fetch takes a DataStructureTemplatesets
 * value, either All or UserSelectable. Single fetch, insert, update and delete work by id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating.DataStructures.DataAccess
{
    public interface IDataStructureTemplateRepository
    {
        Task<IList<DataStructureTemplateDTO>> FetchListAsync(DataStructureTemplatesets templateset);

        Task<DataStructureTemplateDTO> FetchAsync(int dataStructureTemplateId);

        Task<DataStructureTemplateDTO> InsertAsync(DataStructureTemplateDTO data);

        Task<DataStructureTemplateDTO> UpdateAsync(DataStructureTemplateDTO data);

        Task DeleteAsync(int dataStructureTemplateId);
    }
}
