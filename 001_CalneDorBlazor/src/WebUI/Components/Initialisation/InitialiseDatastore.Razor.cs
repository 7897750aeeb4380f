/*
 * Full-screen page that asks its injected view model to initialise once on start-up. While the
 * view model's CurrentView is CheckingDatabase, it shows a spinner with a checking message; in any
 * other view it renders nothing.
 */
using CalneDor.Blazor.WebUI.Components.Shared;
using CalneDor.UIOrchestration.Initialisation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Threading.Tasks;

namespace CalneDor.Blazor.WebUI.Components.Initialisation {

	[Layout(typeof(FullScreenLayout))]
	[Microsoft.AspNetCore.Components.Route("/initialisation/InitialiseDatastore")]
	public class InitialiseDatastore : ComponentBase
	{
		protected override void BuildRenderTree(RenderTreeBuilder __builder) 
		{
			if (_vm.CurrentView == InitialiseDatastoreViewModel.AvailableViews.CheckingDatabase)
			{
				__builder.AddMarkupContent(0, "\t");
				__builder.OpenComponent<Spinner>(1);
				__builder.AddAttribute(2, "Text", "Checking database ...");
				__builder.CloseComponent();
				__builder.AddMarkupContent(3, "\r\n");
			}
		}


		/// <summary>
		/// If InitialiseAsync is still pending, Blazor renders once while it waits and again when
		/// it finishes, so CurrentView is read in both states.
		/// </summary>
		protected override async Task OnInitializedAsync() 
		{
			await base.OnInitializedAsync();

			await _vm.InitialiseAsync();
		}


		[Inject]
		InitialiseDatastoreViewModel _vm { get; set; }
	}
}
