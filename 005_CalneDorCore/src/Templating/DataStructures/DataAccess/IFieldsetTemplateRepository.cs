/*
 * Data access for the fieldset templates of one data structure template. It offers an async list
 * by dataStructureTemplateId and synchronous Insert, Update and Delete. A fieldset id then keys
 * its member list.
 */
namespace CalneDor.Core.Templating.DataStructures.DataAccess
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IFieldsetTemplateRepository
    {
        Task<IList<FieldsetTemplateDTO>> FetchListAsync(int dataStructureTemplateId);

        FieldsetTemplateDTO Insert(FieldsetTemplateDTO data);

        FieldsetTemplateDTO Update(FieldsetTemplateDTO data);

        void Delete(int fieldsetTemplateId);
    }
}
