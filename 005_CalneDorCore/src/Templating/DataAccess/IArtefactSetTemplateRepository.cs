/*
 * Fully async data access for artefact set templates: a flat list, a list of
 * ArtefactSetTemplateTreeNodeDTO nodes, fetch by id, insert, update and delete. Its template id is
 * the key the property and batch repositories list by.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating.DataAccess
{
    public interface IArtefactSetTemplateRepository
    {
        Task<IList<ArtefactSetTemplateDTO>> FetchListAsync();

        Task<IList<ArtefactSetTemplateTreeNodeDTO>> FetchTreeAsync();

        Task<ArtefactSetTemplateDTO> FetchAsync(int artefactSetTemplateId);

        Task<ArtefactSetTemplateDTO> InsertAsync(ArtefactSetTemplateDTO data);

        Task<ArtefactSetTemplateDTO> UpdateAsync(ArtefactSetTemplateDTO data);

        Task DeleteAsync(int artefactSetTemplateId);
    }
}
