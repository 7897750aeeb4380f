/*
 * Child component that takes its systems view model from the parent as a parameter; initialisation
 * runs only the base lifecycle, so it loads no data itself.
 */
using Csla.Blazor;
using CalneDor.Core.Systems;
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using CalneDor.UIOrchestration.Systems;

namespace CalneDor.Blazor.WebUI.Components.Systems
{
	public partial class ListSystems : ComponentBase
	{
		#region properties
		[Parameter]
		public ManageSystemsViewModel ViewModel { get; set; }
		#endregion properties

		#region lifecycle methods
		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
		}
		#endregion
	}
}
