/*
 * Holds a data structure's FieldsetEdit children, gives each new one the next sequence number, and
 * fetches the list by parent id through IFieldsetRepository.
 */
using System;
using Csla;
using System.Linq;
using System.Threading.Tasks;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Core.Design
{
    /// <summary>
    /// FieldsetEdits class for holding operations on multiple <see cref="FieldsetEdit"/> children,
    /// implements unit of work pattern.
    /// </summary>
    [Serializable]
    public class FieldsetEdits : BusinessListBase<FieldsetEdits, FieldsetEdit>
    {
        /// <summary>
        /// base.AddNewCore has already added the new item, so a count above 1 means earlier items
        /// exist. The new item gets one more than the highest sequence: existing 1, 2 and 5 give 6,
        /// and an empty list gives 1.
        /// </summary>
        protected override FieldsetEdit AddNewCore()
        {
            int index = 0;
            var retVal = base.AddNewCore();
            
            if (Items.Count > 1)
                index = Items.Max(f => f.Sequence);

            retVal.Sequence = index + 1;
            return retVal;
        }

        /// <summary>
        /// Hides the base enumerator, so only enumeration through a FieldsetEdits-typed reference
        /// yields items in Sequence order.
        /// </summary>
        public new System.Collections.Generic.IEnumerator<FieldsetEdit> GetEnumerator()
        {
            return this.OrderBy(item => item.Sequence).GetEnumerator();
        }

        #region Criteria

        private FieldsetEdits()
        { /* require use of factory methods */ }

        [FetchChild]
        private async Task DataPortal_FetchChildAsync(int parentId, [Inject] IFieldsetRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var items = await repository.FetchListAsync(parentId);
            await LoadObjectsAsync(items);
        }

        private async Task LoadObjectsAsync(System.Collections.Generic.IList<FieldsetDTO> items)
        {
            // List-changed events are switched off while the fetched children are added, then
            // restored to their earlier setting.
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;

            foreach (var i in items)
            {
                var child = await DataPortal.FetchChildAsync<FieldsetEdit>(i);
                Add(child);
            }

            RaiseListChangedEvents = raiseEvents;
        }
        #endregion
    }
}
