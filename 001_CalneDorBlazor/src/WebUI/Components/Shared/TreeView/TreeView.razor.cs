using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace CalneDor.Blazor.WebUI.Components.Shared.TreeView
{
    /// <summary>
    /// A generic tree/custom control.
    /// </summary>
    /// <typeparam name="TNodeType">The type of the node type.</typeparam>
    public class TreeView<TNodeType> : ComponentBase
    {
        private TreeViewNodes<TNodeType>? SelectedComponent { get; set; }

        /// <summary>
        /// Gets or sets the nodes.
        /// </summary>
        /// <value>
        /// The nodes.
        /// </value>
        [Parameter]
        public IEnumerable<TNodeType>? Nodes { get; set; }

        /// <summary>
        /// Gets or sets the has child nodes.
        /// </summary>
        /// <value>
        /// The has child nodes.
        /// </value>
        [Parameter]
        public Func<TNodeType, bool>? HasChildNodes { get; set; }

        /// <summary>
        /// Gets or sets the get child nodes.
        /// </summary>
        /// <value>
        /// The get child nodes.
        /// </value>
        [Parameter]
        public Func<TNodeType, IEnumerable<TNodeType>>? GetChildNodes { get; set; }

        /// <summary>
        /// Gets or sets the is node selectable.
        /// </summary>
        /// <value>
        /// The is node selectable.
        /// </value>
        [Parameter]
        public Func<TNodeType, bool> IsNodeSelectable { get; set; } = (node) => true;

        /// <summary>
        /// Gets or sets the selected node.
        /// </summary>
        /// <value>
        /// The selected node.
        /// </value>
        [Parameter]
        public TNodeType? SelectedNode { get; set; }

        /// <summary>
        /// Gets or sets the on selected node changed.
        /// </summary>
        /// <value>
        /// The on selected node changed.
        /// </value>
        [Parameter]
        public EventCallback<TNodeType> OnSelectedNodeChanged { get; set; }

        /// <summary>
        /// Gets or sets the on node double clicked.
        /// </summary>
        /// <value>
        /// The on node double clicked.
        /// </value>
        [Parameter]
        public EventCallback<TNodeType> OnNodeDoubleClicked { get; set; }

        /// <summary>
        /// Gets or sets the content of the child.
        /// </summary>
        /// <value>
        /// The content of the child.
        /// </value>
        [Parameter]
        public RenderFragment<TNodeType>? ChildContent { get; set; }

        private bool IsSelectedNode(TNodeType node)
        {
            return (object?)node == (object?)SelectedNode;
        }

        /// <summary>
        /// Handles the <see cref="E:NodeClicked" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NodeSelectedEventArgs{TNodeType}"/> instance containing the event data.</param>
        private void NodeClicked(object? sender, UIOrchestration.Components.Shared.TreeView.NodeSelectedEventArgs<TNodeType> e)
        {
            if (!IsNodeSelectable(e.SelectedNode))
            {
                return;
            }

            // Already selected
            if (IsSelectedNode(e.SelectedNode))
            {
                return;
            }

            var oldComponent = SelectedComponent;

            SelectedNode = e.SelectedNode;
            SelectedComponent = (TreeViewNodes<TNodeType>?)e.SelectedComponent;
            oldComponent?.MarkAsChanged();

            _ = OnSelectedNodeChanged.InvokeAsync(e.SelectedNode);
        }

        /// <summary>
        /// Handles the <see cref="E:NodeDoubleClicked" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NodeSelectedEventArgs{TNodeType}"/> instance containing the event data.</param>
        private void NodeDoubleClicked(object? sender, UIOrchestration.Components.Shared.TreeView.NodeSelectedEventArgs<TNodeType> e)
        {
            NodeClicked(sender, e);
            _ = OnNodeDoubleClicked.InvokeAsync(e.SelectedNode);
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TreeViewNodes<TNodeType>>(0);
            builder.AddAttribute(1, "Nodes", Nodes);
            builder.AddAttribute(2, "HasChildNodes", HasChildNodes);
            builder.AddAttribute(3, "GetChildNodes", GetChildNodes);
            builder.AddAttribute(4, "IsNodeSelectable", IsNodeSelectable);
            builder.AddAttribute(5, "IsSelectedNode", new Func<TNodeType, bool>(IsSelectedNode));
            builder.AddAttribute(6, "OnNodeClicked", new EventHandler<UIOrchestration.Components.Shared.TreeView.NodeSelectedEventArgs<TNodeType>>(NodeClicked));
            builder.AddAttribute(7, "OnNodeDoubleClicked", new EventHandler<UIOrchestration.Components.Shared.TreeView.NodeSelectedEventArgs<TNodeType>>(NodeDoubleClicked));
            builder.AddAttribute(8, "ChildContent", (RenderFragment<TNodeType>)(context => childBuilder =>
            {
                childBuilder.AddContent(10, ChildContent!(context));
            }));
            builder.CloseComponent();
        }
    }
}
