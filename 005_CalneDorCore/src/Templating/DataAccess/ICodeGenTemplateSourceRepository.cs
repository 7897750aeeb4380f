/*
 * Fully async data access for code generation template sources, each identified by an int
 * codeGenTemplateSourceId. It offers list all, fetch, insert, update and delete.
 */
namespace CalneDor.Core.Templating.DataAccess
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface ICodeGenTemplateSourceRepository
    {
        Task<IList<CodeGenTemplateSourceDTO>> FetchListAsync();

        Task<CodeGenTemplateSourceDTO> FetchAsync(int codeGenTemplateSourceId);

        Task<CodeGenTemplateSourceDTO> InsertAsync(CodeGenTemplateSourceDTO data);

        Task<CodeGenTemplateSourceDTO> UpdateAsync(CodeGenTemplateSourceDTO data);

        Task DeleteAsync(int codeGenTemplateSourceId);
    }
}
