/*
 * Routed page at /design/open that shows a heading and a SelectDesignVersion picker, handing its
 * selection and cancel callbacks straight to the injected view model's OpenDesignVersionAsync and
 * CancelAsync. It initialises the view model before subscribing to OnViewChanged for re-renders,
 * and unsubscribes in Dispose.
 */
using System;
using System.Threading.Tasks;
using CalneDor.UIOrchestration.Design;
using Microsoft.AspNetCore.Components;

namespace CalneDor.Blazor.WebUI.Components.Design
{
  [Route("/design/open")]
  public class OpenDesign
		: ComponentBase, IDisposable
  {

    [Inject]
    private OpenDesignViewModel _vm { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
    __builder.AddMarkupContent(0, "<h3>Open Design</h3>\r\n");
    __builder.OpenComponent<CalneDor.Blazor.WebUI.Components.Design.SelectDesignVersion>(1);
    // Creating the callback with this as receiver makes Blazor re-render this component after the
    // view model's handler finishes.
    __builder.AddAttribute(2, "OnDesignVersionSelected", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<CalneDor.UIOrchestration.Design.SelectedDesignVersionEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<CalneDor.UIOrchestration.Design.SelectedDesignVersionEventArgs>(this, _vm.OpenDesignVersionAsync)));
    __builder.AddAttribute(3, "OnSelectionCancelled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, _vm.CancelAsync)));
    __builder.CloseComponent();
  }
		protected override async Task OnInitializedAsync()
    {
      await base.OnInitializedAsync();
      await _vm.InitialiseAsync();
      _vm.OnViewChanged += OnViewChanged;
    }

    private void OnViewChanged()
    {
      StateHasChanged();
    }
    /// <inheritdoc />
    public void Dispose()
    {
      _vm.OnViewChanged -= OnViewChanged;
    }

    }
}
