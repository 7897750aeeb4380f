using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace CalneDor.Blazor.WebUI.Components.Shared.TreeView
{
    /// <summary>
    /// View of the tree nodes for the treeview control.
    /// </summary>
    /// <typeparam name="TNodeType">The type of the node type.</typeparam>
    /// <seealso cref="Microsoft.AspNetCore.Components.ComponentBase" />
    public class TreeViewNodes<TNodeType> : ComponentBase
    {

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
        public Func<TNodeType, bool>? IsNodeSelectable { get; set; }

        /// <summary>
        /// Gets or sets the is selected node.
        /// </summary>
        /// <value>
        /// The is selected node.
        /// </value>
        [Parameter]
        public Func<TNodeType, bool>? IsSelectedNode { get; set; }

        /// <summary>
        /// Gets or sets the on node clicked.
        /// </summary>
        /// <value>
        /// The on node clicked.
        /// </value>
        [Parameter]
        public EventHandler<UIOrchestration.Components.Shared.TreeView.NodeSelectedEventArgs<TNodeType>>? OnNodeClicked { get; set; }

        /// <summary>
        /// Gets or sets the on node double clicked.
        /// </summary>
        /// <value>
        /// The on node double clicked.
        /// </value>
        [Parameter]
        public EventHandler<UIOrchestration.Components.Shared.TreeView.NodeSelectedEventArgs<TNodeType>>? OnNodeDoubleClicked { get; set; }

        /// <summary>
        /// Gets or sets the content of the child.
        /// </summary>
        /// <value>
        /// The content of the child.
        /// </value>
        [Parameter]
        public RenderFragment<TNodeType>? ChildContent { get; set; }

        /// <summary>
        /// Marks the component as having changed so that is render will be re-executed.
        /// </summary>
        public void MarkAsChanged()
        {
            base.StateHasChanged();
        }

        private void NodeClicked(TNodeType node, TreeViewNodes<TNodeType> component)
        {
            OnNodeClicked!.Invoke(this, new UIOrchestration.Components.Shared.TreeView.NodeSelectedEventArgs<TNodeType>(node, component));
        }

        private void NodeDoubleClicked(TNodeType node, TreeViewNodes<TNodeType> component)
        {
            OnNodeDoubleClicked!.Invoke(this, new UIOrchestration.Components.Shared.TreeView.NodeSelectedEventArgs<TNodeType>(node, component));
        }

        /// <summary>
        /// Gets the node classes.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        private string GetNodeClasses(TNodeType node)
        {
            var className = string.Empty;

            // Node is selected
            if (IsSelectedNode!(node))
            {
                className += " active";
            }

            return className;
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "ul");
            builder.AddAttribute(1, "class", "tree");

            foreach (var node in Nodes!)
            {
                builder.OpenElement(4, "li");
                builder.AddAttribute(5, "class", "tree-node " + GetNodeClasses(node));
                builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NodeClicked(node, this)));
                builder.AddEventStopPropagationAttribute(7, "onclick", true);
                builder.AddAttribute(8, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NodeDoubleClicked(node, this)));
                builder.AddEventStopPropagationAttribute(9, "ondblclick", true);

                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "tree-node-content");
                builder.AddContent(14, ChildContent!(node));
                builder.CloseElement();

                if (HasChildNodes!(node))
                {
                    builder.OpenComponent<TreeViewNodes<TNodeType>>(18);
                    builder.AddAttribute(19, "Nodes", GetChildNodes!(node));
                    builder.AddAttribute(20, "HasChildNodes", HasChildNodes);
                    builder.AddAttribute(21, "GetChildNodes", GetChildNodes);
                    builder.AddAttribute(22, "IsNodeSelectable", IsNodeSelectable);
                    builder.AddAttribute(23, "IsSelectedNode", IsSelectedNode);
                    builder.AddAttribute(24, "OnNodeClicked", OnNodeClicked);
                    builder.AddAttribute(25, "OnNodeDoubleClicked", OnNodeDoubleClicked);
                    builder.AddAttribute(26, "ChildContent", (RenderFragment<TNodeType>)(context => childBuilder =>
                    {
                        childBuilder.AddContent(28, ChildContent!(context));
                    }));
                    builder.CloseComponent();
                }

                builder.CloseElement();
            }

            builder.CloseElement();
        }
    }
}
