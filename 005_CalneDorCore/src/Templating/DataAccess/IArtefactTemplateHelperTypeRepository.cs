/*
 * Fully async data access for artefact template helper types: list all, fetch by id, insert,
 * update and delete. Its list takes no parent id, unlike the helper repository, which lists per
 * template.
 */
namespace CalneDor.Core.Templating.DataAccess
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IArtefactTemplateHelperTypeRepository
    {
        Task<IList<ArtefactTemplateHelperTypeDTO>> FetchListAsync();

        Task<ArtefactTemplateHelperTypeDTO> FetchAsync(int artefactTemplateHelperTypeId);

        Task<ArtefactTemplateHelperTypeDTO> InsertAsync(ArtefactTemplateHelperTypeDTO data);

        Task<ArtefactTemplateHelperTypeDTO> UpdateAsync(ArtefactTemplateHelperTypeDTO data);

        Task DeleteAsync(int artefactTemplateHelperTypeId);
    }
}
