using System;

namespace CalneDor.UIOrchestration.Components.Shared.TreeView
{
    /// <summary>
    /// Says which node of a tree was selected, and the component that shows it.
    /// </summary>
    public class NodeSelectedEventArgs<TNode> : EventArgs
    {
        public NodeSelectedEventArgs(TNode node, object component)
        {
            SelectedNode = node;
            SelectedComponent = component;
        }

        public TNode SelectedNode { get; }

        public object SelectedComponent { get; }
    }
}
