/*
 * Fully async data access for artefact templates: a flat list, a list of
 * ArtefactTemplateTreeNodeDTO nodes, fetch by id, insert, update and delete. The same
 * artefactTemplateId keys the helper, helper info, property and summary lookups.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating.DataAccess
{
    public interface IArtefactTemplateRepository
    {
        Task<IList<ArtefactTemplateDTO>> FetchListAsync();

        Task<IList<ArtefactTemplateTreeNodeDTO>> FetchTreeAsync();

        Task<ArtefactTemplateDTO> FetchAsync(int artefactTemplateId);

        Task<ArtefactTemplateDTO> InsertAsync(ArtefactTemplateDTO data);

        Task<ArtefactTemplateDTO> UpdateAsync(ArtefactTemplateDTO data);

        Task DeleteAsync(int artefactTemplateId);
    }
}
