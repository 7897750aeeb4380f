/*
 * Memoizes ArtefactTemplateSummaryInfo objects by id for the life of the instance. A miss fetches
 * through the data portal and stores the result, so later calls for that id return the same object
 * without fetching. Entries are never removed or refreshed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating
{
    public class ArtefactTemplateSummaryInfoCache : IArtefactTemplateSummaryInfoCache
    {
        public async Task<ArtefactTemplateSummaryInfo> GetArtefactTemplateSummaryInfoAsync(int artefactTemplateId)
        {
            var artefactTemplate = await GetCacheEntryAsync(artefactTemplateId);
            // Null means the id was not cached.
            if (artefactTemplate == null)
            {
                artefactTemplate = await ArtefactTemplateSummaryInfo.GetArtefactTemplateSummaryInfoAsync(artefactTemplateId);
                await SetCacheEntryAsync(artefactTemplateId, artefactTemplate);
            }

            return artefactTemplate;
        }

        private readonly IDictionary<int, ArtefactTemplateSummaryInfo> _cache = new Dictionary<int, ArtefactTemplateSummaryInfo>();

        private Task<ArtefactTemplateSummaryInfo> GetCacheEntryAsync(int artefactTemplateId)
        {

            if (!_cache.TryGetValue(artefactTemplateId, out var data))
            {
                data = null;
            }

            // The lookup completes synchronously; Task.FromResult only fits the asynchronous
            // signature.
            return Task.FromResult(data);
        }

        private Task SetCacheEntryAsync(int artefactTemplateId, ArtefactTemplateSummaryInfo artefactTemplate)
        {
            _cache[artefactTemplateId] = artefactTemplate;

            return Task.CompletedTask;
        }
    }
}
