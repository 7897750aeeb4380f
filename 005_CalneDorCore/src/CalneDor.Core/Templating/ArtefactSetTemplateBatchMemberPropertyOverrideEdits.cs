/*
 * Holds the overrides of one batch member as a CSLA child list, loaded by the parent's id. The
 * fetch reads all DTOs from the repository in a single call. Each DTO is then turned into a child
 * object through the data portal's child fetch, so each item's own fetch method copies the fields.
 */
using Csla;
using CalneDor.Core.Templating.DataAccess;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating
{
    [Serializable]
    public class ArtefactSetTemplateBatchMemberPropertyOverrideEdits : BusinessListBase<ArtefactSetTemplateBatchMemberPropertyOverrideEdits, ArtefactSetTemplateBatchMemberPropertyOverrideEdit>
    {
        private ArtefactSetTemplateBatchMemberPropertyOverrideEdits() { }

        #region Data Access
        
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(int parentId, [Inject] IArtefactSetTemplateBatchMemberPropertyOverrideRepository repository)
        {
            if (repository is null) { throw new ArgumentNullException(nameof(repository)); }

            // An empty result leaves the list empty.
            var items = await repository.FetchListAsync(parentId);
            await LoadObjectsAsync(items);
        }

        private async Task LoadObjectsAsync(IList<ArtefactSetTemplateBatchMemberPropertyOverrideDTO> items)
        {
            // ListChanged events are switched off while adding, so bound listeners are not
            // notified once per item. The caller's earlier setting is restored afterwards rather
            // than forced to true.
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;

            foreach (var propertyOverride in items)
            {
                // The DTO is the only argument, so the data portal picks the child's [FetchChild]
                // method that takes a DTO.
                var childOverride = await DataPortal.FetchChildAsync<ArtefactSetTemplateBatchMemberPropertyOverrideEdit>(propertyOverride);
                Add(childOverride);
            }

            RaiseListChangedEvents = raiseEvents;
        }

        #endregion
    }
}
