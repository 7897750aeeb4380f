/*
 * Keeps each coding standard's language definition list after its first fetch. Later calls with
 * the same id return that same list without fetching again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CalneDor.Core.Languages;

namespace CalneDor.CodeGen
{
    public class LanguageDefinitionListCache : ILanguageDefinitionListCache
    {
        /// <summary>
        /// Entries are never removed or refreshed for the life of this instance.
        /// </summary>
        private readonly IDictionary<int, LanguageDefinitionList> _cache = new Dictionary<int, LanguageDefinitionList>();

        public async Task<LanguageDefinitionList> GetLanguageDefinitionListAsync(int codingStandardId)
        {
            if (!_cache.TryGetValue(codingStandardId, out var languageDefinitions))
            {
                languageDefinitions = await LanguageDefinitionList.GetLanguageDefinitionListAsync(codingStandardId);
                _cache[codingStandardId] = languageDefinitions;
            }

            return languageDefinitions;
        }
    }
}
