/*
 * Child list of batches for one set template. Fetching asks the repository for all batch DTOs
 * under a parent id. Each DTO becomes an ArtefactSetTemplateBatchEdit through the data portal,
 * which in turn loads that batch's members. The extension method gathers validation messages from
 * every batch in list order.
 */
using Csla;
using CalneDor.Core.Templating.DataAccess;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating
{
    [Serializable]
    public class ArtefactSetTemplateBatchEdits : BusinessListBase<ArtefactSetTemplateBatchEdits, ArtefactSetTemplateBatchEdit>
    {
        #region Factory Methods

        private ArtefactSetTemplateBatchEdits()
        { /* require use of factory method */ }

        [FetchChild]
        private async Task DataPortal_FetchChildAsync(int parentId, [Inject] IArtefactSetTemplateBatchRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            var data = await repository.FetchListAsync(parentId);
            await LoadObjectsAsync(data);
        }

        private async Task LoadObjectsAsync(IList<ArtefactSetTemplateBatchDTO> items)
        {
            // List-changed events are switched off during the bulk load and then restored to their
            // earlier value rather than forced on, so an outer suspension stays in force.
            var raised = RaiseListChangedEvents;
            RaiseListChangedEvents = false;

            // Items are added in the order the repository returned them; an empty result leaves
            // the list empty.
            foreach (var item in items)
            {
                var f = await DataPortal.FetchChildAsync<ArtefactSetTemplateBatchEdit>(item);
                Add(f);
            }

            RaiseListChangedEvents = raised;
        }
        #endregion
    }

    internal static class ArtefactSetTemplateBatchEditsExtensions
    {
        public static void AppendValidationFailureMessages(this ArtefactSetTemplateBatchEdits batches, StringBuilder builder)
        {
            if (batches == null)
            {
                throw new ArgumentNullException(nameof(batches));
            }

            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            foreach (var item in batches)
            {
                item.AppendValidationFailureMessages(builder);
            }
        }
    }
}
