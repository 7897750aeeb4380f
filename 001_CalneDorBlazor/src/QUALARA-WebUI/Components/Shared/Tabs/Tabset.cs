using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace CalneDor.Blazor.WebUI.Components.Shared.Tabs
{
    /// <summary>
    /// Set of tabs in a given container.
    /// </summary>
    /// <seealso cref="Microsoft.AspNetCore.Components.ComponentBase" />
    public class Tabset : ComponentBase
    {
        /// <summary>
        /// Gets or sets the content of the child.
        /// </summary>
        /// <value>
        /// The content of the child.
        /// </value>
        [Parameter]
        public RenderFragment ChildContent { get; set; } = null!;

        /// <summary>
        /// Gets the active tab.
        /// </summary>
        /// <value>
        /// The active tab.
        /// </value>
        public ITab? ActiveTab { get; private set; } = null!;

        /// <summary>
        /// Adds the tab.
        /// </summary>
        /// <param name="tab">The tab.</param>
        public void AddTab(ITab tab)
        {
            if (ActiveTab is null)
            {
                ActivateTab(tab);
            }
        }

        /// <summary>
        /// Removes the tab.
        /// </summary>
        /// <param name="tab">The tab.</param>
        public void RemoveTab(ITab tab)
        {
            // If removing the active tab, clear the active tab
            if (ActiveTab == tab)
            {
                ActivateTab(null);
            }
        }


        /// <summary>
        /// Activates the given tab.
        /// </summary>
        /// <param name="tab">The tab.</param>
        public void ActivateTab(ITab? tab)
        {
            if (ActiveTab != tab)
            {
                ActiveTab = tab;
                StateHasChanged();
            }
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<Tabset>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenElement(4, "ul");
                childBuilder.AddAttribute(5, "class", "nav nav-tabs");
                childBuilder.AddContent(7, ChildContent);
                childBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "nav-tabs-body p-4");
            builder.AddContent(14, ActiveTab?.ChildContent);
            builder.CloseElement();
        }
    }
}
