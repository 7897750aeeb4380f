/*
 * A read-only async list of helper info DTOs for one artefact template, keyed by
 * artefactTemplateId.
 */
namespace CalneDor.Core.Templating.DataAccess
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IArtefactTemplateHelperInfoRepository
    {
        Task<IList<ArtefactTemplateHelperInfoDTO>> FetchListAsync(int artefactTemplateId);
    }
}
