/*
 * Async lookup by artefact template id that returns an ArtefactTemplateSummaryInfo model rather
 * than a DTO.
 */
namespace CalneDor.Core.Templating
{
    using System.Threading.Tasks;

    public interface IArtefactTemplateSummaryInfoCache
    {
        Task<ArtefactTemplateSummaryInfo> GetArtefactTemplateSummaryInfoAsync(int artefactTemplateId);
    }
}
