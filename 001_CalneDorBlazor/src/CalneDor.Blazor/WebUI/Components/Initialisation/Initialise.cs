/*
 * Page at the root route that renders no markup. Its only work is to call the injected view
 * model's OnInitialised once when it initializes, inside the full-screen layout.
 */
using CalneDor.Blazor.WebUI.Components.Shared;
using CalneDor.UIOrchestration.Initialisation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace CalneDor.Blazor.WebUI.Components.Initialisation {

	[Layout(typeof(FullScreenLayout))]
	[Microsoft.AspNetCore.Components.Route("/")]
	public class Initialise : ComponentBase {
		protected override void BuildRenderTree(RenderTreeBuilder __builder) {
		}


		protected override void OnInitialized() {
			base.OnInitialized();

			_vm.OnInitialised();
		}


		/// <summary>
		/// Injection sets this property before OnInitialized runs, so the startup call can use it.
		/// </summary>
		[Inject]
		InitialiseViewModel _vm { get; set; }
	}
}
