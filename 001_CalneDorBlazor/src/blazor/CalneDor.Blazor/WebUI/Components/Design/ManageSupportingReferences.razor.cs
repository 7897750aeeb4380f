/*
 * Routed page at /design/references, under DesignLayout, that shows either a reference list or a
 * reference editor, chosen by the injected view model's CurrentView. Initialisation awaits the
 * view model's InitialiseAsync and then subscribes to OnViewChanged, so each view change
 * re-renders the page and swaps the child component; Dispose removes that subscription. Both
 * children receive the same view model instance and so share its state.
 */
using CalneDor.UIOrchestration.Design;
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;

namespace CalneDor.Blazor.WebUI.Components.Design
{
	[Layout(typeof(DesignLayout))]
	[Route("/design/references")]
	public class ManageSupportingReferences
		: ComponentBase, IDisposable
	{
		[Inject]
		private ManageReferencesViewModel _vm { get; set; }


		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
    // The two checks are separate ifs, so a CurrentView matching neither value renders only
    // whitespace.
    if (_vm.CurrentView == CalneDor.UIOrchestration.Design.ManageReferencesViewModel.AvailableViews.ListReferences)
    {
      __builder.AddMarkupContent(0, "\t");
      __builder.OpenComponent<CalneDor.Blazor.WebUI.Components.Design.ListSupportingReferences>(1);
      __builder.AddAttribute(2, "ViewModel", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<CalneDor.UIOrchestration.Design.ManageReferencesViewModel>(_vm));
      __builder.CloseComponent();
      __builder.AddMarkupContent(3, "\r\n");
    }
    __builder.AddMarkupContent(4, "\r\n");
    if (_vm.CurrentView == CalneDor.UIOrchestration.Design.ManageReferencesViewModel.AvailableViews.EditReference)
    {
      __builder.AddMarkupContent(5, "\t");
      __builder.OpenComponent<CalneDor.Blazor.WebUI.Components.Design.EditSupportingReference>(6);
      __builder.AddAttribute(7, "ViewModel", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<CalneDor.UIOrchestration.Design.ManageReferencesViewModel>(_vm));
      __builder.CloseComponent();
      __builder.AddMarkupContent(8, "\r\n");
    }
  }
		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
			await _vm.InitialiseAsync();
			// The handler is attached only after InitialiseAsync completes, so view changes raised
			// during initialisation don't reach StateHasChanged here.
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
