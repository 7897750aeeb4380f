using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace CalneDor.Blazor.WebUI.Components.Shared.Tabs
{
    /// <summary>
    /// Container tab of the tabset.
    /// </summary>
    public class Tab : ComponentBase, IDisposable, ITab
    {
        /// <summary>
        /// Gets or sets the container tab set.
        /// </summary>
        [CascadingParameter]
        public Tabset ContainerTabSet { get; set; } = null!;

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        [Parameter]
        public string Title { get; set; } = null!;

        /// <summary>
        /// Gets or sets the content of the child.
        /// </summary>
        /// <value>
        /// The content of the child.
        /// </value>
        [Parameter]
        public RenderFragment ChildContent { get; set; } = null!;

        /// <summary>
        /// Gets the title CSS class name.
        /// </summary>
        /// <value>
        /// The title CSS class name.
        /// </value>
        private string? TitleCssClass => (ContainerTabSet.ActiveTab == this) ? "active" : null;

        /// <inheritdoc/>
        protected override void OnInitialized()
        {
            ContainerTabSet.AddTab(this);
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            ContainerTabSet.RemoveTab(this);
        }

        /// <summary>
        /// Activates this instance.
        /// </summary>
        private void Activate()
        {
            ContainerTabSet.ActivateTab(this);
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "li");
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Activate));
            builder.AddAttribute(4, "class", "nav-link " + TitleCssClass);
            builder.AddAttribute(5, "href", "");
            builder.AddEventPreventDefaultAttribute(6, "onclick", true);
            builder.AddContent(8, Title);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
