/*
 * Loads the language list when OnInitializedAsync runs and exposes it as Languages, which stays
 * null until then; a subclass can override the virtual loader.
 */
using System.Threading.Tasks;
using CalneDor.Core.Languages;

namespace CalneDor.UIOrchestration.Languages
{
    public class LanguageSelectorViewModel
    {
        public LanguageList Languages { get; private set; }

        public async Task OnInitializedAsync()
        {
            Languages = await LanguageList_LoadAsync();
        }

        protected virtual async Task<LanguageList> LanguageList_LoadAsync()
        {
            return await LanguageList.GetLanguageListAsync();
        }
    }
}
