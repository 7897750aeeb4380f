/*
 * Holds the editable list of language configurations under one parent id. Fetching asks the
 * injected repository for the DTOs under that id, and each DTO becomes a LanguageConfigurationEdit
 * through the child data portal, in the order returned.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Csla;
using CalneDor.Core.Languages.DataAccess;

namespace CalneDor.Core.Languages
{
    [Serializable]
    public class LanguageConfigurationEdits : BusinessListBase<LanguageConfigurationEdits, LanguageConfigurationEdit>
    {
        private LanguageConfigurationEdits() { }

        [FetchChild]
        private async Task DataPortal_FetchChildAsync(int parentId,
            [Inject] ILanguageConfigurationRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            IList<LanguageConfigurationDTO> children = await repository.FetchListAsync(parentId);
            await LoadObjectsAsync(children);
        }

        private async Task LoadObjectsAsync(IList<LanguageConfigurationDTO> items)
        {
            // List change events are muted during the load and restored afterwards. This list
            // stays editable, so there is no read-only lock to lift.
            bool raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            foreach (LanguageConfigurationDTO item in items)
            {
                var child = await DataPortal.FetchChildAsync<LanguageConfigurationEdit>(item);
                Add(child);
            }
            RaiseListChangedEvents = raiseEvents;
        }
    }
}
