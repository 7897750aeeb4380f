/*
 * Fully async data access for artefact template categories: list all, fetch by id, insert, update
 * and delete. Unlike the artefact template repository, it declares no tree fetch.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating.DataAccess
{
    public interface IArtefactTemplateCategoryRepository
    {
        Task<IList<ArtefactTemplateCategoryDTO>> FetchListAsync();

        Task<ArtefactTemplateCategoryDTO> FetchAsync(int artefactTemplateCategoryId);

        Task<ArtefactTemplateCategoryDTO> InsertAsync(ArtefactTemplateCategoryDTO data);

        Task<ArtefactTemplateCategoryDTO> UpdateAsync(ArtefactTemplateCategoryDTO data);

        Task DeleteAsync(int artefactTemplateCategoryId);
    }
}
