/*
 * Data access for the members of one artefact set template batch. The list is fetched
 * asynchronously by the parent batch id and a single member by its own id. Insert, Update and
 * Delete run synchronously.
 */
namespace CalneDor.Core.Templating.DataAccess
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IArtefactSetTemplateBatchMemberRepository
    {
        Task<IList<ArtefactSetTemplateBatchMemberDTO>> FetchListAsync(int artefactSetTemplateBatchId);

        Task<ArtefactSetTemplateBatchMemberDTO> FetchAsync(int artefactSetTemplateBatchMemberId);

        ArtefactSetTemplateBatchMemberDTO Insert(ArtefactSetTemplateBatchMemberDTO data);

        ArtefactSetTemplateBatchMemberDTO Update(ArtefactSetTemplateBatchMemberDTO data);

        void Delete(int artefactSetTemplateBatchMemberId);
    }
}
