/*
 * Represents one read-only node of the artefact set template tree, built only by the child data
 * portal from an ArtefactSetTemplateTreeNodeDTO. Loading a node copies its scalar fields and then
 * child-fetches an ArtefactSetTemplateTreeNodes list from the DTO's Children. That list
 * child-fetches a node for each entry, so a whole subtree is built recursively in one pass. Values
 * are written only during that fetch, and the public properties expose getters alone.
 */
using Csla;
using CalneDor.Core.Templating.DataAccess;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating
{
	/// <summary>
	/// A read-only node in the artefact set template tree
	/// </summary>
	[Serializable()]
	public class ArtefactSetTemplateTreeNode : ReadOnlyBase<ArtefactSetTemplateTreeNode>
	{
		#region Properties

		private static readonly PropertyInfo<int> _nodeIdProperty = RegisterProperty<int>(nameof(NodeId));
		/// <summary>
		/// Gets the Id
		/// </summary>
		public int NodeId
		{
			get { return GetProperty(_nodeIdProperty); }
		}

		private static readonly PropertyInfo<string> _nodeNameProperty = RegisterProperty<string>(nameof(NodeName));
		/// <summary>
		/// Gets the Name
		/// </summary>
		public string NodeName
		{
			get { return GetProperty(_nodeNameProperty); }
		}

		private static readonly PropertyInfo<int> _parentNodeIdProperty = RegisterProperty<int>(nameof(ParentNodeId));
		/// <summary>
		/// Gets the parent node Id
		/// </summary>
		public int ParentNodeId
		{
			get { return GetProperty(_parentNodeIdProperty); }
		}

		private static readonly PropertyInfo<TemplateTreeNodeTypes> _nodeTypeProperty = RegisterProperty<TemplateTreeNodeTypes>(nameof(NodeType));
		public TemplateTreeNodeTypes NodeType
		{
			get { return GetProperty(_nodeTypeProperty); }
		}

		private static readonly PropertyInfo<bool> _isSelectableProperty = RegisterProperty<bool>(nameof(IsSelectable));
		public bool IsSelectable
		{
			get { return GetProperty(_isSelectableProperty); }
		}

		private static readonly PropertyInfo<ArtefactSetTemplateTreeNodes> _childNodesProperty = RegisterProperty<ArtefactSetTemplateTreeNodes>(nameof(Children));
		public ArtefactSetTemplateTreeNodes Children
		{
			get
			{
				// Unlike the other getters, this uses ReadProperty, so reading Children skips the
				// per-property read authorization check that GetProperty performs.
				return ReadProperty(_childNodesProperty);
			}
		}
		#endregion

		#region Constructors & Factory Methods

		private ArtefactSetTemplateTreeNode()
		{ /*require use of factory methods*/}
		#endregion

		#region Data Access

		[FetchChild()]
		private async Task DataPortal_FetchChild(
			ArtefactSetTemplateTreeNodeDTO data)
		{
			await LoadObjectAsync(data);
		}


		/// <summary>
		/// Scalar fields are loaded before the child list is awaited. Recursion stops at a node
		/// whose Children has no entries, which yields an empty child collection.
		/// </summary>
		private async Task LoadObjectAsync(ArtefactSetTemplateTreeNodeDTO data)
		{
			LoadProperty(_nodeIdProperty, data.NodeId);
			LoadProperty(_nodeNameProperty, data.NodeName);

			LoadProperty(_parentNodeIdProperty, data.ParentNodeId);
			LoadProperty(_nodeTypeProperty, data.NodeType);
			LoadProperty(_isSelectableProperty, data.IsSelectable);

			var children = await DataPortal.FetchChildAsync<ArtefactSetTemplateTreeNodes>(data.Children);
			LoadProperty(_childNodesProperty, children);
		}
		#endregion
	}
}
