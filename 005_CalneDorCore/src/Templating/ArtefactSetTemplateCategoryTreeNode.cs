/*
 * Represents one node of the template category tree as a read-only object, loaded from a node DTO
 * through a child fetch. Loading copies the scalar values and then fetches the Children list from
 * the DTO's children. That list fetches a node for each child, so a single call builds the entire
 * subtree below this node. A node whose DTO has an empty children list gets an empty Children
 * list.
 */
using System;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
    [Serializable]
    public class ArtefactSetTemplateCategoryTreeNode : ReadOnlyBase<ArtefactSetTemplateCategoryTreeNode>
    {
        public int NodeId {
            get { return GetProperty(_nodeIdProperty); }
        }
        private static readonly PropertyInfo<int> _nodeIdProperty = RegisterProperty<int>(nameof(NodeId));

        public string NodeName {
            get { return GetProperty(_nodeNameProperty); }
        }
        private static readonly PropertyInfo<string> _nodeNameProperty = RegisterProperty<string>(nameof(NodeName));

        public int ParentNodeId {
            get { return GetProperty(_parentNodeIdProperty); }
        }
        private static readonly PropertyInfo<int> _parentNodeIdProperty = RegisterProperty<int>(nameof(ParentNodeId));

        public TemplateTreeNodeTypes NodeType
        {
            get { return GetProperty(_nodeTypeProperty); }
        }
        private static readonly PropertyInfo<TemplateTreeNodeTypes> _nodeTypeProperty = RegisterProperty<TemplateTreeNodeTypes>(nameof(NodeType));

        public ArtefactTypes ArtefactType {
            get { return GetProperty(_artefactTypeProperty); }
        }
        private static readonly PropertyInfo<ArtefactTypes> _artefactTypeProperty = RegisterProperty<ArtefactTypes>(nameof(ArtefactType));

        public bool IsSelectable {
            get { return GetProperty(_isSelectableProperty); }
        }
        private static readonly PropertyInfo<bool> _isSelectableProperty = RegisterProperty<bool>(nameof(IsSelectable));

        public ArtefactSetTemplateCategoryTreeNodes Children {
            // ReadProperty returns the stored list without the per-property authorization check
            // that GetProperty performs.
            get { return ReadProperty(_childNodesProperty); }
        }
        private static readonly PropertyInfo<ArtefactSetTemplateCategoryTreeNodes> _childNodesProperty = RegisterProperty<ArtefactSetTemplateCategoryTreeNodes>(nameof(Children));

        #region Constructors

        private ArtefactSetTemplateCategoryTreeNode() { /* require use of factory methods */ }

        #endregion

        #region Data Access

        [FetchChild]
        private async Task DataPortal_FetchChild(ArtefactSetTemplateTreeNodeDTO data)
        {
            await LoadObjectAsync(data);
        }

        private async Task LoadObjectAsync(ArtefactSetTemplateTreeNodeDTO data)
        {
            // Values go in through LoadProperty because the public properties have no setters.
            LoadProperty(_nodeIdProperty, data.NodeId);
            LoadProperty(_nodeNameProperty, data.NodeName);
            LoadProperty(_parentNodeIdProperty, data.ParentNodeId);
            LoadProperty(_nodeTypeProperty, data.NodeType);
            LoadProperty(_isSelectableProperty, data.IsSelectable);

            // The child list is fully built and awaited before being stored, so Children holds the
            // complete subtree once this method returns.
            var children = await DataPortal.FetchChildAsync<ArtefactSetTemplateCategoryTreeNodes>(data.Children);
            LoadProperty(_childNodesProperty, children);
        }

        #endregion
    }
}
