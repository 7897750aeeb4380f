/*
 * Code-behind for a Blazor component that takes a ManageCodingStandardsViewModel from its parent
 * as a parameter and adds nothing to the base initialisation.
 */
using System.Threading.Tasks;

using CalneDor.Core.Languages;

using CalneDor.UIOrchestration.Languages;

using Microsoft.AspNetCore.Components;

namespace CalneDor.Blazor.WebUI.Components.Languages;

public partial class EditCodingStandard : ComponentBase
{
	[Parameter]
	public ManageCodingStandardsViewModel ViewModel { get; set; }

	protected override async Task OnInitializedAsync()
	{
		await base.OnInitializedAsync();
	}
}
