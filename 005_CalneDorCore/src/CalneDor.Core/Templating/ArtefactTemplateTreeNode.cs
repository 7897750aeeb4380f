using System;
using System.Threading.Tasks;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
    /// <summary>
    /// Read-only class that contains information on the available templates on the tree hierarchy as per artefact type.
    /// </summary>
    [Serializable]
    public class ArtefactTemplateTreeNode : ReadOnlyBase<ArtefactTemplateTreeNode>
    {
        #region Business Properties

        /// <summary>
        /// Maintains metadata about <see cref="NodeId" /> property.
        /// </summary>
        private static readonly PropertyInfo<int> _nodeIdProperty = RegisterProperty<int>(p => p.NodeId);

        /// <summary>
        /// Gets the ID of this template node.
        /// </summary>
        /// <value>The Node ID of this template node.</value>
        public int NodeId => GetProperty(_nodeIdProperty);

        /// <summary>
        /// Maintains metadata about <see cref="NodeName" /> property.
        /// </summary>
        private static readonly PropertyInfo<string> _nodeNameProperty =
            RegisterProperty<string>(p => p.NodeName);

        /// <summary>
        /// Gets the name of this template node.
        /// Commonly, this information will be used to show in the UI.
        /// </summary>
        /// <value>The Node Name of this template node.</value>
        public string NodeName => GetProperty(_nodeNameProperty);

        /// <summary>
        /// Maintains metadata about <see cref="NodeType" /> property.
        /// </summary>
        private static readonly PropertyInfo<TemplateTreeNodeTypes> _nodeTypeProperty =
            RegisterProperty<TemplateTreeNodeTypes>(p => p.NodeType);

        /// <summary>
        /// Gets the <see cref="TemplateTreeNodeTypes"/> of this template.
        /// Common values are <see cref="TemplateTreeNodeTypes.ArtefactGroup"/>,
        /// <see cref="TemplateTreeNodeTypes.TemplateType"/> and <see cref="TemplateTreeNodeTypes.TemplateGroup"/>.
        /// </summary>
        /// <value>Template node type</value>
        public TemplateTreeNodeTypes NodeType => GetProperty(_nodeTypeProperty);

        /// <summary>
        /// Maintains metadata about <see cref="ArtefactType" /> property.
        /// </summary>
        private static readonly PropertyInfo<ArtefactTypes> _artefactTypeProperty =
            RegisterProperty<ArtefactTypes>(p => p.ArtefactType);

        /// <summary>
        /// Gets the artefact type to which this template node belongs.
        /// E.g.: Entities, ReadModels, CommandHandlers, etc.
        /// </summary>
        /// <value>Artefact type of this node.</value>
        public ArtefactTypes ArtefactType => GetProperty(_artefactTypeProperty);

        /// <summary>
        /// Maintains metadata about <see cref="RequiresDataStructure" /> property.
        /// </summary>
        private static readonly PropertyInfo<bool> _requiresDataStructureProperty =
            RegisterProperty<bool>(p => p.RequiresDataStructure);

        /// <summary>
        /// Gets a value indicating whether this node is for a template that requires a data structure
        /// to be linked to a design version.
        /// </summary>
        /// <value><c>true</c> if a data structure is required; otherwise, <c>false</c>.</value>
        public bool RequiresDataStructure => GetProperty(_requiresDataStructureProperty);

        /// <summary>
        /// Maintains metadata about <see cref="IsSelectable" /> property.
        /// </summary>
        private static readonly PropertyInfo<bool> _isSelectableProperty =
            RegisterProperty<bool>(p => p.IsSelectable);

        /// <summary>
        /// Gets a value indicating whether this branch of the tree, this node, or its children
        /// can be selected.
        /// </summary>
        /// <value>If <c>false</c>, this node cannot be selected. If <c>true</c>, this branch is selectable.</value>
        public bool IsSelectable => GetProperty(_isSelectableProperty);

        /// <summary>
        /// Maintains metadata about <see cref="Children" /> property.
        /// </summary>
        private static readonly PropertyInfo<ArtefactTemplateTreeNodes> _childNodesProperty =
            RegisterProperty<ArtefactTemplateTreeNodes>(p => p.Children);

        /// <summary>
        /// Gets a collection containing all the child objects of type <see cref="ArtefactTemplateTreeNode" />.
        /// In this business model, this object is part of the tree of collections that contain all types of information
        /// in the <see cref="ArtefactTemplateTree" />.
        /// </summary>
        /// <value>Sub trees of possible validations of templates on <see cref="ArtefactTemplateTree" />.</value>
        public ArtefactTemplateTreeNodes Children => GetProperty(_childNodesProperty);

        #endregion Business Properties

        #region Editing business object factory

        #endregion Editing business object factory

        #region Authorization

        #endregion Authorization

        #region Business logic

        #endregion Business logic

        #region Criteria

        #endregion Criteria

        #region Constructor, Primary Fetch/Create/Insert and other methods

        private ArtefactTemplateTreeNode()
        {
            // Use factory methods and do not use direct creation.
        }


        #endregion Constructor, Primary Fetch/Create/Insert and other methods

        #region Authorization

        #endregion Authorization

        #region Business logic

        #endregion Business logic

        #region Data Access

        /// <summary>
        /// Loads a <see cref="ArtefactTemplateTreeNode"/> object, based on given parameters.
        /// Loaded in the Data Portal, asynchronous method.
        /// </summary>
        /// <param name="data">DTO for data reading</param>
        /// <param name="purpose">Purpose for which the template tree is required.</param>
        [FetchChild]
        private async Task DataPortal_FetchChild(ArtefactTemplateTreeNodeDTO data, TemplatePurposes purpose)
        {
            await LoadObjectAsync(data, purpose);
        }
        #endregion Data Access

        #region Load Data
        /// <summary>
        ///     Asynchronously loads this object from a DTO. Loaded in the Data Portal, asynchronous method.
        /// </summary>
        /// <param name="data">DTO containing data.</param>
        /// <param name="purpose">Purpose for which the template tree is required.</param>
        private async Task LoadObjectAsync(ArtefactTemplateTreeNodeDTO data, TemplatePurposes purpose)
        {
            LoadProperty(_nodeIdProperty, data.NodeId);
            LoadProperty(_nodeNameProperty, data.NodeName);
            LoadProperty(_nodeTypeProperty, data.NodeType);
            LoadProperty(_artefactTypeProperty, data.ArtefactType);
            LoadProperty(_requiresDataStructureProperty, data.RequiresDataStructure);
            LoadProperty(_isSelectableProperty, data.IsSelectable);

            var childNodes =
                await DataPortal.FetchChildAsync<ArtefactTemplateTreeNodes>(data.Children, purpose);
            LoadProperty(_childNodesProperty, childNodes);
        }

        #endregion Load Data
    }
}
