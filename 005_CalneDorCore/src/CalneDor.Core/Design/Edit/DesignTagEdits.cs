/*
 * Holds the DesignTagEdit children for one design and is loaded as a child list from repository
 * DTOs. The fetch reads every DTO for the parent id. It then turns each DTO into a DesignTagEdit
 * through the child data portal and adds them in the order the repository returned them.
 */
using Csla;
using CalneDor.Core.Design.DataAccess;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace CalneDor.Core.Design
{
    [Serializable]
    public class DesignTagEdits : BusinessListBase<DesignTagEdits, DesignTagEdit>
    {

#region Constructor

        private DesignTagEdits()
        { /* Require use of factory methods */ }

#endregion

#region Data Access


        [FetchChild]
        private async Task DataPortal_FetchChild(int parentId, [Inject] IDesignTagRepository repository)
        {
            if(repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            var data = await repository.FetchListAsync(parentId);
            await LoadObjectsAsync(data);
        }

        private async Task LoadObjectsAsync(IList<DesignTagDTO> items)
        {
            // List-changed events are switched off while adding, so bound views are not notified
            // once per item; the earlier setting is put back once the loop ends.
            bool raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;

            foreach (var item in items)
            {
                
                var designTag = await DataPortal.FetchChildAsync<DesignTagEdit>(item);
                Add(designTag);
            }

            RaiseListChangedEvents = raiseEvents;
        }
        #endregion
    }
}
