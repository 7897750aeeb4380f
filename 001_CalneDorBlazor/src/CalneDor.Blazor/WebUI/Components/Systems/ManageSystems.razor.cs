/*
 * Page at /systems/manage in the settings layout that initialises an injected systems view model,
 * re-renders whenever the model raises its view-changed event, and unsubscribes on disposal.
 */
using Csla.Blazor;
using CalneDor.Core.Systems;
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using CalneDor.UIOrchestration.Systems;
using CalneDor.Blazor.WebUI.Components.Settings;

namespace CalneDor.Blazor.WebUI.Components.Systems
{
	[Route("/systems/manage")]
	[Layout(typeof(SettingsLayout))]
	public partial class ManageSystems : ComponentBase, IDisposable
	{
		#region constructor
		#endregion
		#region properties
		[Inject]
		ManageSystemsViewModel _vm { get; set; }
		#endregion properties
		#region lifecycle methods
		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
			await _vm.InitialiseAsync();
			// The handler is attached only after InitialiseAsync completes, so view changes raised
			// during that load don't reach OnViewChanged.
			_vm.OnViewChanged += OnViewChanged;
		}
		private void OnViewChanged()
		{
			this.StateHasChanged();
		}
		public void Dispose()
		{
			_vm.OnViewChanged -= OnViewChanged;
		}
		#endregion
		#region event handlers
		#endregion event handlers
	}
}
