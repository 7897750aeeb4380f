/*
 * Data access for the properties of one artefact template. It offers an async list by template id
 * and synchronous Insert and Update. This contract declares no delete.
 */
namespace CalneDor.Core.Templating.DataAccess
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IArtefactTemplatePropertyRepository
    {
        Task<IList<ArtefactTemplatePropertyDTO>> FetchListAsync(int artefactTemplateId);

        ArtefactTemplatePropertyDTO Insert(ArtefactTemplatePropertyDTO data);

        ArtefactTemplatePropertyDTO Update(ArtefactTemplatePropertyDTO data);
    }
}
