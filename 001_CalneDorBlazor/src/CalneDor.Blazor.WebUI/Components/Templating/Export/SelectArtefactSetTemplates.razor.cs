/*
 * Shows the export step where the user ticks artefact set templates, with all selection state kept
 * in the ManageExportViewModel parameter. BuildRenderTree passes the view model's
 * ArtefactSetTemplates to a generic TreeView, telling it how to find children and sending both
 * selection and double-click to TreeNodeSelected. RenderNode draws each node's name and, only for
 * Template nodes, a checkbox whose state is read from and reported back to the view model by
 * NodeId. Back calls BeginSelectTemplatesAsync and Next calls BeginEditParametersAsync, so moving
 * between steps is left to the view model.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CalneDor.Blazor.WebUI.Components.Shared.ModalDialog;
using CalneDor.Blazor.WebUI.Components.Shared.TreeView;
using CalneDor.Core.Design;
using CalneDor.Core.Templating;
using CalneDor.UIOrchestration.Design;
using CalneDor.UIOrchestration.Templating.Export;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Csla;
using Csla.Blazor;

namespace CalneDor.Blazor.WebUI.Components.Templating.Export {
	public class SelectArtefactSetTemplates : ComponentBase {
		[Parameter] public ManageExportViewModel ViewModel { get; set; }

		/// <summary>
		/// Adds nothing to the base initialisation; the tree data comes from ViewModel when
		/// rendering.
		/// </summary>
		protected override async Task OnInitializedAsync() {
			await base.OnInitializedAsync();
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder) {
			builder.AddMarkupContent(0, "<h3>Select Artefact Set Templates</h3>\r\n");
			builder.AddMarkupContent(1, "<h4>Choose all of the artefact set templates that you wish to include in the export</h4>\r\n\r\n");
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "artefact-set-template-list-screen");
			builder.AddMarkupContent(4, "\r\n\t");

			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "artefact-set-template-list");
			builder.AddMarkupContent(7, "\r\n\t\t");
			builder.OpenComponent<TreeView<ArtefactSetTemplateTreeNode>>(8);
			builder.AddAttribute(9, "Nodes", (IEnumerable<ArtefactSetTemplateTreeNode>)ViewModel.ArtefactSetTemplates);
			// A node counts as expandable only when Children has items; both this and
			// GetChildNodes read Children directly, so it must be non-null on every node.
			builder.AddAttribute(10, "HasChildNodes", new Func<ArtefactSetTemplateTreeNode, bool>(node => node.Children.Count > 0));
			builder.AddAttribute(11, "GetChildNodes", new Func<ArtefactSetTemplateTreeNode, IEnumerable<ArtefactSetTemplateTreeNode>>(node => node.Children));
			// Selecting a node and double-clicking it go to the same handler, so the two gestures
			// behave alike.
			builder.AddAttribute(12, "OnSelectedNodeChanged", EventCallback.Factory.Create<ArtefactSetTemplateTreeNode>(this, ViewModel.TreeNodeSelected));
			builder.AddAttribute(13, "OnNodeDoubleClicked", EventCallback.Factory.Create<ArtefactSetTemplateTreeNode>(this, ViewModel.TreeNodeSelected));
			// TreeView calls RenderNode with each node to get that row's content.
			builder.AddAttribute(14, "ChildContent", (RenderFragment<ArtefactSetTemplateTreeNode>)RenderNode);
			builder.CloseComponent();
			builder.AddMarkupContent(27, "\r\n\t");
			builder.CloseElement();
			builder.AddMarkupContent(28, "\r\n\r\n\t");

			builder.OpenElement(29, "div");
			builder.AddAttribute(30, "class", "action-buttons");
			builder.AddMarkupContent(31, "\r\n\t\t");
			builder.OpenElement(32, "button");
			// Because the callback is created with this as receiver, the component re-renders
			// after the handler's task finishes, showing whatever the view model changed.
			builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.BeginSelectTemplatesAsync));
			builder.AddAttribute(34, "class", "btn btn-outline-secondary");
			builder.AddContent(35, "Back");
			builder.CloseElement();
			builder.AddMarkupContent(36, "\r\n\t\t");
			builder.OpenElement(37, "button");
			builder.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.BeginEditParametersAsync));
			builder.AddAttribute(39, "class", "btn btn-primary");
			builder.AddContent(40, "Next");
			builder.CloseElement();
			builder.AddMarkupContent(41, "\r\n\t");
			builder.CloseElement();

			builder.AddMarkupContent(42, "\r\n");
			builder.CloseElement();
		}

		/// <summary>
		/// The returned fragment captures node, so a later checkbox change acts on the node that
		/// row was drawn for; nodes whose type is not Template show only their name.
		/// </summary>
		private RenderFragment RenderNode(ArtefactSetTemplateTreeNode node) {
			return nodeBuilder => {
				nodeBuilder.AddMarkupContent(15, "\r\n\t\t\t");
				nodeBuilder.OpenElement(16, "span");
				nodeBuilder.AddAttribute(17, "class", "node-text");
				nodeBuilder.AddContent(18, node.NodeName);
				nodeBuilder.CloseElement();
				nodeBuilder.AddMarkupContent(19, "\r\n");
				if (node.NodeType == TemplateTreeNodeTypes.Template) {
					nodeBuilder.AddMarkupContent(20, "\t\t\t\t");
					nodeBuilder.OpenElement(21, "input");
					nodeBuilder.AddAttribute(22, "type", "checkbox");
					// Checked is recomputed from the view model on every render rather than kept
					// in the DOM, so the box always shows the view model's selection.
					nodeBuilder.AddAttribute(23, "checked", ViewModel.IsTemplateSetSelected(node.NodeId));
					// The ChangeEventArgs value is ignored; only the node id is passed and the
					// view model decides what the change means.
					nodeBuilder.AddAttribute(24, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => { ViewModel.ArtefactSetTemplateCheckChanged(node.NodeId); }));
					nodeBuilder.CloseElement();
					nodeBuilder.AddMarkupContent(25, "\r\n");
				}
				nodeBuilder.AddMarkupContent(26, "\t\t\t");
			};
		}

	}
}
