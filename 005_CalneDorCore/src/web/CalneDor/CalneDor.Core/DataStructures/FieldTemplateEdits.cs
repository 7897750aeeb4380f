/*
 * Holds the field templates of one data structure template as a CSLA child list, fetched by parent
 * id through the repository. Each item's Sequence sets its place: moving a field up or down trades
 * sequence values with its neighbour, new items are numbered after the highest value, and
 * enumerating through this type returns items in Sequence order. Removing a field also strips
 * every fieldset member that points at its id from the fieldsets of the owning
 * DataStructureTemplateEdit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Csla;

namespace CalneDor.Core.Templating.DataStructures
{
    [Serializable]
    public class FieldTemplateEdits : BusinessListBase<FieldTemplateEdits, FieldTemplateEdit>
    {
        #region Business methods

        /// <summary>
        /// Finds the item with the largest sequence below this one. Example with 2 and 3, moving 3:
        /// the other item becomes 3 and this one takes 2. Nothing changes when no lower sequence
        /// exists.
        /// </summary>
        public void DecreaseFieldTemplateSequence(FieldTemplateEdit fieldTemplate)
        {
            var previousField = this.OrderBy(fe => fe.Sequence).LastOrDefault(fe => fe.Sequence < fieldTemplate.Sequence);
            if (previousField != null)
            {
                int previousFieldSeq = previousField.Sequence;
                previousField.Sequence = previousFieldSeq + 1;
                fieldTemplate.Sequence = previousFieldSeq;
            }
        }

        /// <summary>
        /// Finds the item with the smallest sequence above this one and swaps the two values, e.g.
        /// moving 2 past 3 leaves them at 3 and 2. Nothing changes for the highest item.
        /// </summary>
        public void IncreaseFieldTemplateSequence(FieldTemplateEdit fieldTemplate)
        {
            var followingField = this.OrderBy(fe => fe.Sequence).FirstOrDefault(fe => fe.Sequence > fieldTemplate.Sequence);
            if (followingField != null)
            {
                int fieldSeq = fieldTemplate.Sequence;
                fieldTemplate.Sequence = followingField.Sequence;
                followingField.Sequence = fieldSeq;
            }
        }

        /// <summary>
        /// base.AddNewCore has already added the new item with sequence 0, so a count above 1 means
        /// other items exist. Example: existing 1, 2, 3 give a maximum of 3, so the new item gets
        /// sequence 4 and id -4; a first item gets sequence 1.
        /// </summary>
        protected override FieldTemplateEdit AddNewCore()
        {
            int seq = 0;
            var item = base.AddNewCore();
            if (this.Items.Count > 1)
            {
                seq = this.Items.Max(f => f.Sequence);
            }
            item.Initialise(seq + 1);
            return item;
        }

        protected override void RemoveItem(int index)
        {
            // Read before the base removal, after which the index no longer points at this item.
            int FieldTemplateId = this[index].FieldTemplateId;

            //Delete the column from any Fieldsets since it no longer exists
            base.RemoveItem(index);

            DataStructureTemplateEdit DataStructureTemplate = base.Parent as DataStructureTemplateEdit;

            // Cleanup only runs when the list sits directly under a DataStructureTemplateEdit.
            if (DataStructureTemplate == null)
            {
                return;
            }

            foreach (var dsFieldsetTemplate in DataStructureTemplate.FieldsetTemplates)
            {
                int i = 0;
    
                while (i < dsFieldsetTemplate.FieldsetMemberTemplates.Count)
                {
                    var fsFieldMemberTemplate = dsFieldsetTemplate.FieldsetMemberTemplates[i];
    
                    // The index advances only when nothing was removed, because Remove shifts the
                    // next member into position i; this clears every member pointing at the field,
                    // duplicates included.
                    if (fsFieldMemberTemplate.FieldTemplateId == FieldTemplateId)
                    {
                        dsFieldsetTemplate.FieldsetMemberTemplates.Remove(fsFieldMemberTemplate);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the base enumerator, so foreach over a variable of this type yields items by
        /// ascending Sequence; enumerating through a base type or interface still gives the stored
        /// list order.
        /// </summary>
        public new IEnumerator<FieldTemplateEdit> GetEnumerator()
        {
            return this.OrderBy(item => item.Sequence).GetEnumerator();
        }
        #endregion

        #region Constructor

        private FieldTemplateEdits()
        { /* Require use of factory methods to get object */ }

        #endregion

        #region Data Access

        [FetchChild]
        private async Task DataPortal_FetchChildAsync(int parentId, [Inject] DataStructures.DataAccess.IFieldTemplateRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // Items are added in the order the repository returns them; their Sequence values
            // decide enumeration order.
            var items = await repository.FetchListAsync(parentId);
            await LoadObjectsAsync(items);
        }

        private async Task LoadObjectsAsync(IList<DataStructures.DataAccess.FieldTemplateDTO> items)
        {
            // List change events are switched off while children are added, so listeners do not
            // get one event per item; the earlier setting is put back afterwards.
            bool oldState = this.RaiseListChangedEvents;
            this.RaiseListChangedEvents = false;

            foreach (var item in items)
            {
                var child = await DataPortal.FetchChildAsync<FieldTemplateEdit>(item);
                this.Add(child);
            }
            this.RaiseListChangedEvents = oldState;
        }
        #endregion
    }
}
