using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating.DataStructures
{
    using Csla;
    using FieldsetTemplateDTO = CalneDor.Core.Templating.DataStructures.DataAccess.FieldsetTemplateDTO;

    /// <summary> 
    /// Business list object representing a collection of FieldsetTemplate edit child objects.
    /// </summary>
    [Serializable]
    public class FieldsetTemplateEdits : BusinessListBase<FieldsetTemplateEdits, FieldsetTemplateEdit>
    {
        private FieldsetTemplateEdits()
        {
            // force use of factory method(s)
        }

        #region Data Access

        /// <summary>
        /// Loads a <see cref="FieldsetTemplateEdits"/> collection asynchronously.
        /// Method called by the CSLA framework
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(int parentId, [Inject] DataAccess.IFieldsetTemplateRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
            var items = await repository.FetchListAsync(parentId);
            await LoadObjectsAsync(items);
        }

        /// <summary>
        /// Loads all fieldset template edits contained in the supplied DTOs.
        /// </summary>
        /// <param name="items">The items.</param>
        private async Task LoadObjectsAsync(IList<FieldsetTemplateDTO> items)
        {
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            foreach (var item in items)
            {
                Add(await DataPortal.FetchChildAsync<FieldsetTemplateEdit>(item));
            }
            RaiseListChangedEvents = raiseEvents;
        }
        #endregion
        }
}
