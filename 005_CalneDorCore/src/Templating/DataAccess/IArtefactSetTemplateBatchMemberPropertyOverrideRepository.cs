/*
 * Data access for property overrides that belong to one artefact set template batch member. The
 * list is fetched asynchronously by that member's id. Insert, Update and Delete are synchronous
 * and return no Task.
 */
namespace CalneDor.Core.Templating.DataAccess
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IArtefactSetTemplateBatchMemberPropertyOverrideRepository
    {
        Task<IList<ArtefactSetTemplateBatchMemberPropertyOverrideDTO>> FetchListAsync(int artefactSetTemplateBatchMemberId);

        ArtefactSetTemplateBatchMemberPropertyOverrideDTO Insert(ArtefactSetTemplateBatchMemberPropertyOverrideDTO data);

        ArtefactSetTemplateBatchMemberPropertyOverrideDTO Update(ArtefactSetTemplateBatchMemberPropertyOverrideDTO data);

        void Delete(int artefactSetTemplateBatchMemberPropertyOverrideId);
    }
}
