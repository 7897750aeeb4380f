/*
 * A single async read that returns an ArtefactTemplateAndSourceDTO for one artefact template id.
 * This contract declares no writes.
 */
namespace CalneDor.Core.Templating.DataAccess
{
    using System.Threading.Tasks;

    public interface IArtefactTemplateAndSourceRepository
    {
        Task<ArtefactTemplateAndSourceDTO> FetchAsync(int artefactTemplateId);
    }
}
