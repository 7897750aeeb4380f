/*
 * Fully async data access for artefact set template categories. It offers a flat list and a list
 * of ArtefactSetTemplateCategoryTreeNodeDTO nodes, plus fetch by id, insert, update and delete.
 * Neither list call takes a filter argument.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating.DataAccess
{
    public interface IArtefactSetTemplateCategoryRepository
    {
        Task<IList<ArtefactSetTemplateCategoryDTO>> FetchListAsync();

        Task<IList<ArtefactSetTemplateCategoryTreeNodeDTO>> FetchTreeAsync();

        Task<ArtefactSetTemplateCategoryDTO> FetchAsync(int artefactSetTemplateCategoryId);

        Task<ArtefactSetTemplateCategoryDTO> InsertAsync(ArtefactSetTemplateCategoryDTO data);

        Task<ArtefactSetTemplateCategoryDTO> UpdateAsync(ArtefactSetTemplateCategoryDTO data);

        Task DeleteAsync(int artefactSetTemplateCategoryId);
    }
}
