/*
 * Child component that takes the export view model as a parameter from its parent instead of
 * injecting it.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using CalneDor.UIOrchestration.Templating.Export;

namespace CalneDor.Blazor.WebUI.Components.Templating.Export
{
    public partial class IntroduceExport : ComponentBase
    {
        [Parameter] public ManageExportViewModel ViewModel { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
        }
    }
}
