/*
 * Contract for building a generation context from a coding standard id and a language code.
 */
using System.Threading.Tasks;
using CalneDor.Core;

namespace CalneDor.CodeGen
{
    public interface IGenerationContextFactory
    {
        Task<GenerationContext> CreateGenerationContextAsync(int codingStandardId, string primaryGenerationLanguageCode);
    }
}
