/*
 * Page that picks one of five datastore-upgrade views from the view model's CurrentView. It passes
 * the same view model to the view it shows, so each child reads and changes shared state. Once
 * InitialiseAsync completes, the page subscribes to OnViewChanged, re-renders each time it is
 * raised, and unsubscribes on disposal.
 */
using CalneDor.UIOrchestration.Initialisation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Threading.Tasks;

namespace CalneDor.Blazor.WebUI.Components.Initialisation {

	[Layout(typeof(ConfigurationLayout))]
	[Microsoft.AspNetCore.Components.Route("/initialisation/UpgradeDatastore")]
	public class ManageDatastoreUpgrades : ComponentBase, IDisposable {
		protected override void BuildRenderTree(RenderTreeBuilder __builder) {
			if (_vm.CurrentView == ManageDatastoreUpgradesViewModel.AvailableViews.ConfirmDatastoreInitialisation) {
				RenderView<ConfirmDatastoreInitialisation>(__builder, 0);
			}
			__builder.AddMarkupContent(4, "\r\n");

			if (_vm.CurrentView == ManageDatastoreUpgradesViewModel.AvailableViews.CaptureConnectionString) {
				RenderView<EnterSQLDatastoreUpgradeCredentials>(__builder, 5);
			}
			__builder.AddMarkupContent(9, "\r\n");

			if (_vm.CurrentView == ManageDatastoreUpgradesViewModel.AvailableViews.PerformUpgrades) {
				RenderView<DisplayDatastoreUpgradeProgress>(__builder, 10);
			}
			__builder.AddMarkupContent(14, "\r\n");

			if (_vm.CurrentView == ManageDatastoreUpgradesViewModel.AvailableViews.ConfirmDatastoreUpgradeCompletion) {
				RenderView<ConfirmDatastoreUpgradeCompletion>(__builder, 15);
			}
			__builder.AddMarkupContent(19, "\r\n");

			if (_vm.CurrentView == ManageDatastoreUpgradesViewModel.AvailableViews.UpgradeFailed)
			{
				RenderView<DisplayUpgradeFailure>(__builder, 20);
			}
		}


		/// <summary>
		/// Uses four sequence numbers starting at the given base. Base 5, for example, gives 5 to
		/// the tab, 6 to the component, 7 to its ViewModel parameter and 8 to the line break. This
		/// is why the callers space bases five apart, with separators at 4, 9, 14 and 19.
		/// </summary>
		void RenderView<TView>(RenderTreeBuilder builder, int sequence) where TView : IComponent
		{
			builder.AddMarkupContent(sequence, "\t");
			builder.OpenComponent<TView>(sequence + 1);
			builder.AddAttribute(sequence + 2, "ViewModel", _vm);
			builder.CloseComponent();
			builder.AddMarkupContent(sequence + 3, "\r\n");
		}


		protected override async Task OnInitializedAsync() 
		{
			await base.OnInitializedAsync();

			await _vm.InitialiseAsync();
			// The subscription comes only after InitialiseAsync finishes, so view changes raised
			// during that call do not reach this handler. The render Blazor performs after
			// initialisation shows their result.
			_vm.OnViewChanged += OnViewChanged;
		}


		void OnViewChanged()
        {
			StateHasChanged();
        }


		public void Dispose()
        {
			// Detaches the handler so the view model no longer calls StateHasChanged on a disposed
			// page.
			_vm.OnViewChanged -= OnViewChanged;
        }


		[Inject]
		ManageDatastoreUpgradesViewModel _vm { get; set; }
	}
}
