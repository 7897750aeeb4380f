/*
 * Editable list of one risk's mitigations. It is filled from IPotentialMitigationRepository by
 * potential risk id and saved as a child of the parent risk. Fetching turns each DTO into a
 * PotentialMitigationEdit through the child data portal while list change events are held back.
 * AddNewCore gives each new item the next Sequence value.
 */
using Csla;
using CalneDor.Core.Settings.PotentialRisks.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalneDor.Core.Settings.PotentialRisks
{
    [Serializable]
    public class PotentialMitigationEdits : BusinessListBase<PotentialMitigationEdits, PotentialMitigationEdit>
    {
        #region New Methods

        protected override PotentialMitigationEdit AddNewCore()
        {
            var _sequence = 0;
            var item = base.AddNewCore();

            //Auto-set the order to the next count
            if (Items.Count > 1)
            {
                // The new item is already in Items when it is counted, so the maximum is skipped
                // only when the list was empty. For example, existing sequences 1 and 4 give a
                // maximum of 4, since the new item still holds 0, and the new item gets 5; an
                // empty list gives 1.
                _sequence = (from p in Items orderby p.Sequence select p.Sequence).Max();
            }
            item.Sequence = _sequence + 1;

            return item;
        }

        #endregion


        #region Factory Methods

        private PotentialMitigationEdits()
        { /* Require use of factory methods */ }

        #endregion

        #region Data Access

        [FetchChild]
        private async Task DataPortal_FetchChild(int potentialRiskId, [Inject] IPotentialMitigationRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            var items = await repository.FetchListAsync(potentialRiskId);
            await LoadObjectsAsync(items);

        }

        private async Task LoadObjectsAsync(IList<PotentialMitigationDTO> items)
        {
            // Events are switched off during loading so that bound views get no notice for each
            // added item, and the caller's setting is restored afterwards.
            bool raiseEvents = this.RaiseListChangedEvents;
            RaiseListChangedEvents = false;

            foreach (var itemDto in items)
            {
                var potentialMitigation = await DataPortal.FetchChildAsync<PotentialMitigationEdit>(itemDto);
                Add(potentialMitigation);
            }

            RaiseListChangedEvents = raiseEvents;
        }
        #endregion

    }
}
