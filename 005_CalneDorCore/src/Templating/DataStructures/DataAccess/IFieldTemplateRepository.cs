/*
 * Data access for the field templates of one data structure template. It offers an async list by
 * that template's id and synchronous Insert, Update and Delete by field template id.
 */
namespace CalneDor.Core.Templating.DataStructures.DataAccess
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IFieldTemplateRepository
    {
        Task<IList<FieldTemplateDTO>> FetchListAsync(int dataStructureTemplateId);

        FieldTemplateDTO Insert(FieldTemplateDTO data);

        FieldTemplateDTO Update(FieldTemplateDTO data);

        void Delete(int fieldTemplateId);
    }
}
