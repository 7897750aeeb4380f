/*
 * Builds the read-only child list of an ArtefactTreeNode. It keeps the DTOs, in input order, whose
 * ArtefactType passes ParentTypesTester.Contains, and fetches a node for each; that node then
 * loads its own children the same way.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Core.Design.Discovery;

namespace CalneDor.Core.Design
{
    [Serializable]
    public class ArtefactTreeNodes : ReadOnlyListBase<ArtefactTreeNodes, IArtefactTreeNode>, IArtefactTreeNodes
    {
        #region Data Access

        private ArtefactTreeNodes() { }

        [FetchChild]
        private async Task DataPortal_FetchChild(IList<ArtefactTreeNodeDTO> items, ParentTypes requiredArtefactTypes)
        {
            await LoadObjectsAsync(items, requiredArtefactTypes);
        }

        private async Task LoadObjectsAsync(IList<ArtefactTreeNodeDTO> items, ParentTypes requiredArtefactTypes)
        {
            // Events are muted and the read-only flag lifted so Add works without per-item
            // notifications; both are restored after the loop, the events to their earlier
            // setting.
            var rlce = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            foreach (var item in items)
            {
                if (ParentTypesTester.Contains(requiredArtefactTypes, item.ArtefactType))
                {
                    var treeNode = await DataPortal.FetchChildAsync<ArtefactTreeNode>(item, requiredArtefactTypes);
                    Add(treeNode);
                }
            }
            IsReadOnly = true;
            RaiseListChangedEvents = rlce;
        }
        #endregion
    }
}
