/*
 * Blazor component that receives its languages view model from a parent and does no setup of its
 * own beyond the base initialisation.
 */
using System.Threading.Tasks;

using CalneDor.UIOrchestration.Languages;

using Microsoft.AspNetCore.Components;

namespace CalneDor.Blazor.WebUI.Components.Languages
{
	public partial class ListLanguages : ComponentBase
	{
		[Parameter]
		public ManageLanguagesViewModel ViewModel { get; set; }

		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
		}
	}
}
