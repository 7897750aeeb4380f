/*
 * Routed settings page that initialises its injected view model, re-renders on each OnViewChanged
 * event, and unsubscribes when disposed so the view model stops calling back into it.
 */
using System;
using System.Threading.Tasks;
using CalneDor.UIOrchestration.Settings.PotentialRisks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;


namespace CalneDor.Blazor.WebUI.Components.Settings.PotentialRisks;

[Layout(typeof(SettingsLayout))]
[Route("/potentialrisks/manage")]
public partial class ManagePotentialRisks : ComponentBase, IDisposable
{
	[Inject]
	private ManagePotentialRisksViewModel _vm { get; set; }
    
	protected override async Task OnInitializedAsync()
	{
		await base.OnInitializedAsync();

		await _vm.InitialiseAsync();
		// Because the subscription follows InitialiseAsync, a change raised during initialisation
		// does not re-render through this handler.
		_vm.OnViewChanged += OnViewChanged;
	}

	private void OnViewChanged()
	{
		StateHasChanged();
	}

	public void Dispose()
	{
		_vm.OnViewChanged -= OnViewChanged;
	}
}
