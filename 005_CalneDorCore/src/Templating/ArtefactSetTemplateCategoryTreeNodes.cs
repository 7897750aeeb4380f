/*
 * Holds the child nodes of one tree node as a read-only list, built by a child fetch from a list
 * of node DTOs. Each DTO is fetched into a node, and each node recurses into its own children.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Csla;
using Csla.Serialization;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
    [Serializable]
    public class ArtefactSetTemplateCategoryTreeNodes : ReadOnlyListBase<ArtefactSetTemplateCategoryTreeNodes, ArtefactSetTemplateCategoryTreeNode>
    {
        #region Constructors

        private ArtefactSetTemplateCategoryTreeNodes() { /* require use of factory methods */ }

        #endregion

        #region Data Access

        [FetchChild]
        private async Task DataPortal_FetchChild(IList<ArtefactSetTemplateCategoryTreeNodeDTO> items)
        {
            await LoadObjectsAsync(items);
        }

        private async Task LoadObjectsAsync(IList<ArtefactSetTemplateCategoryTreeNodeDTO> items)
        {
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;

            // Children are fetched and added one at a time, so the list keeps the order of the DTO
            // list.
            foreach (var item in items)
            {
                var child = await DataPortal.FetchChildAsync<ArtefactSetTemplateCategoryTreeNode>(item);
                Add(child);
            }

            IsReadOnly = true;
            RaiseListChangedEvents = raiseEvents;
        }
    }

    #endregion
}
