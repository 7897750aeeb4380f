/*
 * Blazor code-behind that shows coding standards from a view model passed in by the parent;
 * initialization only defers to the base component.
 */
using System;
using System.Threading.Tasks;
using CalneDor.UIOrchestration.Languages;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;

namespace CalneDor.Blazor.WebUI.Components.Languages
{
    public partial class ListCodingStandards
    {
        [Parameter]
        public ManageCodingStandardsViewModel ViewModel { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
        }
    }
}
