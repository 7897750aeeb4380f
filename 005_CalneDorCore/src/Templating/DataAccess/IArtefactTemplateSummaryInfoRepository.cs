/*
 * A single async read of an ArtefactTemplateSummaryInfoDTO for one artefact template id.
 */
namespace CalneDor.Core.Templating.DataAccess
{
    using System.Threading.Tasks;

    public interface IArtefactTemplateSummaryInfoRepository
    {
        Task<ArtefactTemplateSummaryInfoDTO> FetchAsync(int artefactTemplateId);
    }
}
