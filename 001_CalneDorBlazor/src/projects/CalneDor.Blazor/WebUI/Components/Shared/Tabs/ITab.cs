/*
 * Contract for a tab component that exposes its renderable child content.
 */
using Microsoft.AspNetCore.Components;

namespace CalneDor.Blazor.WebUI.Components.Shared.Tabs {
  public interface ITab {
    RenderFragment ChildContent { get; }
  }
}
