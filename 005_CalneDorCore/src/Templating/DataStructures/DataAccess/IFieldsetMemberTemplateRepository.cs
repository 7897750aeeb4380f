/*
 * Data access for the members of one fieldset template. It offers an async list keyed by
 * fieldsetTemplateId, plus synchronous Insert and Update and a synchronous Delete by member id.
 */
namespace CalneDor.Core.Templating.DataStructures.DataAccess
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IFieldsetMemberTemplateRepository
    {
        Task<IList<FieldsetMemberTemplateDTO>> FetchListAsync(int fieldsetTemplateId);

        FieldsetMemberTemplateDTO Insert(FieldsetMemberTemplateDTO data);

        FieldsetMemberTemplateDTO Update(FieldsetMemberTemplateDTO data);

        void Delete(int fieldsetMemberTemplateId);
    }
}
