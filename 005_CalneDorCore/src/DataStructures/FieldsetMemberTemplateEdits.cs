using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating.DataStructures
{
    using Csla;
    using FieldsetMemberTemplateDTO = CalneDor.Core.Templating.DataStructures.DataAccess.FieldsetMemberTemplateDTO;

    /// <summary> 
    /// Business list object representing a collection of FieldsetMemberTemplate edit child objects.
    /// </summary>
    [Serializable]
    public class FieldsetMemberTemplateEdits : BusinessListBase<FieldsetMemberTemplateEdits, FieldsetMemberTemplateEdit>
    {

        #region Methods
        /// <summary>
        /// Decreases the fieldset member template sequence.
        /// </summary>
        /// <param name="fieldsetMemberTemplate">The field to update.</param>
        public void DecreaseFieldsetMemberTemplateSequence(FieldsetMemberTemplateEdit fieldsetMemberTemplate)
        {
            var next = this.OrderBy(fe => fe.Sequence).LastOrDefault(fe => fe.Sequence < fieldsetMemberTemplate.Sequence);
            if (next != null)
            {
                var originalSequence = next.Sequence;
                next.Sequence = originalSequence + 1;
                fieldsetMemberTemplate.Sequence = originalSequence;
            }
        }

        /// <summary>
        /// Increses the fieldset member template sequence.
        /// </summary>
        /// <param name="fieldsetMemberTemplate">The field to update.</param>
        public void IncreaseFieldsetMemberTemplateSequence(FieldsetMemberTemplateEdit fieldsetMemberTemplate)
        {
            var previous = this.OrderBy(fe => fe.Sequence).FirstOrDefault(fe => fe.Sequence > fieldsetMemberTemplate.Sequence);
            if (previous != null)
            {
                var originalSequence = previous.Sequence;
                previous.Sequence = fieldsetMemberTemplate.Sequence;
                fieldsetMemberTemplate.Sequence = originalSequence;
            }
        }

        #endregion

        #region Overrides
        protected override FieldsetMemberTemplateEdit AddNewCore()
        {
            var nextSequence = 0;

            var item = base.AddNewCore();

            if (Items.Count > 1)
            {
                nextSequence = Items.Max(f => f.Sequence);
            }
            item.Sequence = nextSequence + 1;

            return item;
        }

        public new IEnumerator<FieldsetMemberTemplateEdit> GetEnumerator()
        {
            return this.OrderBy(item => item.Sequence).GetEnumerator();
        }
        #endregion

        private FieldsetMemberTemplateEdits()
        {
            // force use of factory method(s)
        }

        #region Data Access

        /// <summary>
        /// Loads a <see cref="FieldsetMemberTemplateEdits"/> collection asynchronously.
        /// Method called by the CSLA framework
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(int parentId, [Inject] DataAccess.IFieldsetMemberTemplateRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
            var items = await repository.FetchListAsync(parentId);
            await LoadObjectsAsync(items);
        }

        /// <summary>
        /// Loads all fieldset member template edits contained in the supplied DTOs.
        /// </summary>
        /// <param name="items">The items.</param>
        private async Task LoadObjectsAsync(IList<FieldsetMemberTemplateDTO> items)
        {
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            foreach (var item in items)
            {
                Add(await DataPortal.FetchChildAsync<FieldsetMemberTemplateEdit>(item));
            }
            RaiseListChangedEvents = raiseEvents;
        }
        #endregion
        }
}
