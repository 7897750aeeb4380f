/*
 * Data access for the helpers of one artefact template. It offers an async list by template id,
 * synchronous Insert and Update that each return a DTO, and a synchronous Delete by helper id.
 */
namespace CalneDor.Core.Templating.DataAccess
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IArtefactTemplateHelperRepository
    {
        Task<IList<ArtefactTemplateHelperDTO>> FetchListAsync(int artefactTemplateId);

        ArtefactTemplateHelperDTO Insert(ArtefactTemplateHelperDTO data);

        ArtefactTemplateHelperDTO Update(ArtefactTemplateHelperDTO data);

        void Delete(int artefactTemplateHelperId);
    }
}
