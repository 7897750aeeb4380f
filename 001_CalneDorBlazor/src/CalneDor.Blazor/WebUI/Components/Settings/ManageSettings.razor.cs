using Csla.Blazor;
using CalneDor.Core.Systems;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using CalneDor.UIOrchestration.Systems;

namespace CalneDor.Blazor.WebUI.Components.Settings
{
	[Route("/settings")]
	[Layout(typeof(SettingsLayout))]
	public partial class ManageSettings : ComponentBase
	{
		#region constructor
		#endregion
		#region properties
		#endregion properties
	}
}
