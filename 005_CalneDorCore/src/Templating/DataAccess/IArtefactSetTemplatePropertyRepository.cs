/*
 * Data access for the properties of one artefact set template. It offers an async list keyed by
 * the template id, plus synchronous Insert and Update and a synchronous Delete by property id.
 */
namespace CalneDor.Core.Templating.DataAccess
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IArtefactSetTemplatePropertyRepository
    {
        Task<IList<ArtefactSetTemplatePropertyDTO>> FetchListAsync(int artefactSetTemplateId);

        ArtefactSetTemplatePropertyDTO Insert(ArtefactSetTemplatePropertyDTO data);

        ArtefactSetTemplatePropertyDTO Update(ArtefactSetTemplatePropertyDTO data);

        void Delete(int artefactSetTemplatePropertyId);
    }
}
