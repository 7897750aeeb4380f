/*
 * Routable languages page under the settings layout that awaits the injected view model's
 * initialisation before subscribing to its change event, which triggers a re-render.
 */
using System;
using System.Threading.Tasks;

using CalneDor.Blazor.WebUI.Components.Settings;
using CalneDor.UIOrchestration.Languages;

using Microsoft.AspNetCore.Components;

namespace CalneDor.Blazor.WebUI.Components.Languages
{
	[Route("/languages/manage")]
	[Layout(typeof(SettingsLayout))]
	public partial class ManageLanguages : ComponentBase, IDisposable
	{
		[Inject]
		private ManageLanguagesViewModel _vm { get; set; }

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

		public void Dispose()
		{
			// Removing the handler stops the view model's event from holding a delegate to this
			// disposed component and calling StateHasChanged on it.
			_vm.OnViewChanged -= OnViewChanged;
		}
	}
}
