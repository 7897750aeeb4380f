/*
 * Routable export page at /templates/export in TemplatesLayout that initialises its injected view
 * model, re-renders on each OnViewChanged event and unsubscribes in Dispose.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using CalneDor.Blazor.WebUI.Components;
using CalneDor.UIOrchestration;
using CalneDor.UIOrchestration.Templating.Export;
using static CalneDor.UIOrchestration.Templating.Export.ManageExportViewModel;

namespace CalneDor.Blazor.WebUI.Components.Templating.Export
{
    [Layout(typeof(TemplatesLayout))]
    [Route("/templates/export")]
    public partial class ManageExport : ComponentBase, IDisposable
    {
        [Inject] private ManageExportViewModel _vm { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            await _vm.InitialiseAsync();

            // Events raised during the awaited initialisation are not handled here; the first
            // render follows initialisation regardless.
            _vm.OnViewChanged += OnViewChanged;
        }

        private void OnViewChanged()
        {
            StateHasChanged();
        }

        public void Dispose()
        {
            // Removing the handler keeps a longer-lived view model from re-rendering a disposed
            // page.
            _vm.OnViewChanged -= OnViewChanged;
        }
    }
}
