/*
 * Represents one read-only node of an artefact hierarchy, filled from an ArtefactTreeNodeDTO.
 * Loading is recursive. A node first copies its own values, then has the data portal build an
 * ArtefactTreeNodes list from the DTO's Children. That list builds one node for each child that
 * passes the type filter. The same requiredArtefactTypes value is passed unchanged down every
 * level, so one filter governs the whole tree. Recursion ends where a DTO's child list yields no
 * nodes.
 */
using System;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Core.Design.Discovery;

namespace CalneDor.Core.Design
{
    [Serializable]
    public class ArtefactTreeNode : ReadOnlyBase<ArtefactTreeNode>, IArtefactTreeNode
    {
        #region Properties

        private static readonly PropertyInfo<int> _artefactIdProperty = RegisterProperty<int>(nameof(ArtefactId));
        /// <summary>
        /// Gets the artefact identifier.
        /// </summary>
        /// <value>The artefact identifier.</value>
        public int ArtefactId => GetProperty(_artefactIdProperty);

        private static readonly PropertyInfo<string> _artefactNameProperty = RegisterProperty<string>(nameof(ArtefactName));
        /// <summary>
        /// Gets the artefact name.
        /// </summary>
        /// <value>The artefact name.</value>
        public string ArtefactName => GetProperty(_artefactNameProperty);

        private static readonly PropertyInfo<ArtefactTypes> _artefactTypeProperty = RegisterProperty<ArtefactTypes>(nameof(ArtefactType));
        /// <summary>
        /// Gets the type of the artefact.
        /// </summary>
        /// <value>The type of the artefact.</value>
        public ArtefactTypes ArtefactType => GetProperty(_artefactTypeProperty);

        private static readonly PropertyInfo<string> _artefactSummaryProperty = RegisterProperty<string>(nameof(ArtefactSummary));
        /// <summary>
        /// Gets the artefact summary.
        /// </summary>
        /// <value>The artefact summary.</value>
        public string ArtefactSummary => GetProperty(_artefactSummaryProperty);

        /// <summary>
        /// Registered with the concrete ArtefactTreeNodes type so the data portal can fetch and
        /// store that list, while Children gives callers only the IArtefactTreeNodes interface.
        /// </summary>
        private static readonly PropertyInfo<ArtefactTreeNodes> _childNodesProperty = RegisterProperty<ArtefactTreeNodes>(nameof(Children));
        /// <summary>
        /// Gets the child nodes.
        /// </summary>
        /// <value>The child nodes.</value>
        public IArtefactTreeNodes Children => GetProperty(_childNodesProperty);

        #endregion

        #region Data Access

        /// <summary>
        /// Private so nodes come only from the data portal's child fetch below.
        /// </summary>
        private ArtefactTreeNode() { }

        /// <summary>
        /// Reached from a parent list's FetchChildAsync&lt;ArtefactTreeNode&gt; call; this node is
        /// not tested against the filter here, because the calling list has already done so.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChild(ArtefactTreeNodeDTO data, ParentTypes requiredArtefactTypes)
        {
            await LoadObjectAsync(data, requiredArtefactTypes);
        }

        private async Task LoadObjectAsync(ArtefactTreeNodeDTO data, ParentTypes requiredArtefactTypes)
        {
            LoadProperty(_artefactIdProperty, data.ArtefactId);
            LoadProperty(_artefactNameProperty, data.ArtefactName);
            LoadProperty(_artefactTypeProperty, data.ArtefactType);
            LoadProperty(_artefactSummaryProperty, data.ArtefactSummary);

            // A node excluded by the filter is never fetched, so its whole subtree is dropped with
            // it.
            var childNodes = await DataPortal.FetchChildAsync<ArtefactTreeNodes>(data.Children, requiredArtefactTypes);
            LoadProperty(_childNodesProperty, childNodes);
        }
        #endregion
    }
}
