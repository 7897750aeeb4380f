using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
    [Serializable]
    public class ArtefactTemplateTreeNodes : ReadOnlyListBase<ArtefactTemplateTreeNodes, ArtefactTemplateTreeNode>
    {
        #region Editing business object factory

        #endregion Editing business object factory

        #region Authorization

        #endregion Authorization

        #region Business logic

        #endregion Business logic

        #region Criteria
        #endregion Criteria

        #region Constructor, Primary Fetch/Create/Insert and other methods

        private ArtefactTemplateTreeNodes()
        {
            // Use factory methods and do not use direct creation.
        }

        #endregion Constructor, Primary Fetch/Create/Insert and other methods

        #region Authorization

        #endregion Authorization

        #region Business logic

        #endregion Business logic

        #region Data Access
        #endregion Data Access

        #region Data Access
        #endregion Data Access

        #region Load Data and Load Children in Constructor

        #endregion Load Data and Load Children in Constructor

        #region Asynchronous Forms of Primary Constructor's Methods

        #endregion Asynchronous Forms of Primary Constructor's Methods

        #region Asynchronous Factory Methods

        #endregion Asynchronous Factory Methods

        #region Data Access

        /// <summary>
        /// Loads child objects.
        /// Loaded in the Data Portal, asynchronous method.
        /// </summary>
        /// <param name="items">DTO for data loading.</param>
        /// <param name="purpose">Purpose for which the template tree is required.</param>
        [FetchChild]
        private async Task DataPortal_FetchChild(System.Collections.Generic.IList<ArtefactTemplateTreeNodeDTO> items, TemplatePurposes purpose)
        {
            await LoadObjectsAsync(items, purpose);
        }

        /// <summary>
        /// Loads a collection of <see cref="ArtefactTemplateTreeNode"/>. Loaded in the Data Portal, asynchronous method.
        /// </summary>
        /// <param name="items">Data Transfer Object for the collection of <see cref="ArtefactTemplateTreeNode"/></param>
        /// <param name="purpose">Purpose for which the template tree is required.</param>
        /// <returns>The awaitable task.</returns>
        private async Task LoadObjectsAsync(IList<ArtefactTemplateTreeNodeDTO> items, TemplatePurposes purpose)
        {
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;

            foreach (var item in items)
            {
                if (purpose == TemplatePurposes.Design && item.IsEnabled == false)
                    continue;
                var node = await DataPortal.FetchChildAsync<ArtefactTemplateTreeNode>(item, purpose);
                Add(node);
            }

            IsReadOnly = true;
            RaiseListChangedEvents = raiseEvents;
        }
        #endregion Data Access
    }
}
