/*
 * Returns the LanguageDefinitionList for a coding standard id, asynchronously.
 */
using System.Threading.Tasks;
using CalneDor.Core.Languages;

namespace CalneDor.CodeGen
{
    public interface ILanguageDefinitionListCache
    {
        Task<LanguageDefinitionList> GetLanguageDefinitionListAsync(int codingStandardId);
    }
}
