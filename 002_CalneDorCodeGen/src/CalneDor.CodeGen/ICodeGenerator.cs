/*
 * Offers asynchronous compile and generate steps, each taking parameters and returning results.
 */
using System.Threading.Tasks;

namespace CalneDor.CodeGen
{
    public interface ICodeGenerator
    {
        Task<CompilationResults> CompileAsync(CompilationParameters parameters);

        Task<GenerationResults> GenerateAsync(GenerationParameters parameters);
    }
}
