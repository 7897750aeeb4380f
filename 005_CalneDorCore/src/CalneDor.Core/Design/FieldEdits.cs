using System;
using System.Linq;
using Csla;
using System.Threading.Tasks;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Core.Design
{
    /// <summary>
    /// this simplyfied approach of saving field sequences might become problematic rather quick..
    /// setting a field to certain sequence # will set another fields (predesessor or successor) sequence to the same number..
    /// the problem could become even worse, when the same thing happens on several interfaces/connections at the same time..
    /// it is nothing massive, but we might need to implement a more sophisticated intelligent approach or ignore it for now..
    /// </summary>
    [Serializable]
    public class FieldEdits : BusinessListBase<FieldEdits, FieldEdit>
    {
        #region Easy Sequence Getting and Setting
        public void DecreaseFieldSequence(FieldEdit field)
        {
            var predecessor = this.OrderBy(fe => fe.Sequence).LastOrDefault(fe => fe.Sequence < field.Sequence);
            if (predecessor != null)
            {
                var h = predecessor.Sequence;
                predecessor.Sequence = h + 1;
                field.Sequence = h;
            }
        }

        public void IncreaseFieldSequence(FieldEdit field)
        {
            var successor = this.OrderBy(fe => fe.Sequence).FirstOrDefault(fe => fe.Sequence > field.Sequence);
            if (successor != null)
            {
                var h = successor.Sequence;
                successor.Sequence = field.Sequence;
                field.Sequence = h;
            }
        }

        #endregion


        protected override FieldEdit AddNewCore()
        {
            int index = 0;
            var retVal = base.AddNewCore();

            if (Items.Count > 1)
                index = Items.Max(f => f.Sequence);

            retVal.Initialise(index + 1);
            return retVal;
        }

        protected override void RemoveItem(int index)
        {
            int fieldId = this[index].FieldId;
            
            base.RemoveItem(index);
            if (!(Parent is DataStructureEdit parent))
                return;

            foreach (var fieldset in parent.Fieldsets)
                for (int i = 0; i < fieldset.FieldsetMembers.Count;)
                {
                    var member = fieldset.FieldsetMembers[i];
                    if (member.FieldId == fieldId)
                        fieldset.FieldsetMembers.Remove(member);
                    else
                        i++;
                }
        }


        public new System.Collections.Generic.IEnumerator<FieldEdit> GetEnumerator()
        {
            return this.OrderBy(item => item.Sequence).GetEnumerator();
        }

        #region Data access

        private FieldEdits()
        { /* require use of factory methods */ }

        [FetchChild]
        private async Task DataPortal_FetchChild(int parentId, [Inject] IFieldRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var items = await repository.FetchListAsync(parentId);
            await LoadObjectsAsync(items);
        }

        private async Task LoadObjectsAsync(System.Collections.Generic.IList<FieldDTO> items)
        {
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;

            foreach (var i in items)
            {
                var child = await DataPortal.FetchChildAsync<FieldEdit>(i);
                Add(child);
            }

            RaiseListChangedEvents = raiseEvents;
        }
        #endregion
    }
}
