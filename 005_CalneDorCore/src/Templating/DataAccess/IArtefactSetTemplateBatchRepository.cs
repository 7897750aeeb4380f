/*
 * Data access for batches under one artefact set template. It offers an async list by template id,
 * an async fetch by batch id, and synchronous Insert, Update and Delete. That batch id is the key
 * the member repository lists by.
 */
namespace CalneDor.Core.Templating.DataAccess
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IArtefactSetTemplateBatchRepository
    {
        Task<IList<ArtefactSetTemplateBatchDTO>> FetchListAsync(int artefactSetTemplateId);

        Task<ArtefactSetTemplateBatchDTO> FetchAsync(int artefactSetTemplateBatchId);

        ArtefactSetTemplateBatchDTO Insert(ArtefactSetTemplateBatchDTO data);

        ArtefactSetTemplateBatchDTO Update(ArtefactSetTemplateBatchDTO data);

        void Delete(int artefactSetTemplateBatchId);
    }
}
