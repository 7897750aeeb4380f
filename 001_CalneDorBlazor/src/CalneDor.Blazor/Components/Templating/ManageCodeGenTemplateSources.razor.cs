/*
 * Routable page at /templates/templatesources, shown inside TemplatesLayout, that initialises its
 * injected view model once and then re-renders whenever the view model raises OnViewChanged. The
 * handler added during initialisation is removed in Dispose, so those two steps must stay paired.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using CalneDor.Blazor.WebUI.Components;
using CalneDor.UIOrchestration;
using CalneDor.UIOrchestration.Templating;
using static CalneDor.UIOrchestration.Templating.ManageCodeGenTemplateSourcesViewModel;

namespace CalneDor.Blazor.WebUI.Components.Templating
{
    [Layout(typeof(TemplatesLayout))]
    [Route("/templates/templatesources")]
    public partial class ManageCodeGenTemplateSources : ComponentBase, IDisposable
    {
        [Inject] private ManageCodeGenTemplateSourcesViewModel _vm { get; set; }

        // Wire-up operates on the *view model*, not on individual sub-views.
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            await _vm.InitialiseAsync();

            // Subscribing only after the awaited initialisation means changes raised while
            // initialising are not handled here, though the page renders afterwards anyway.
            _vm.OnViewChanged += OnViewChanged;
        }

        private void OnViewChanged()
        {
            StateHasChanged();
        }

        public void Dispose()
        {
            // If the view model outlives this page, this stops it calling StateHasChanged on a
            // disposed component.
            _vm.OnViewChanged -= OnViewChanged;
        }
    }
}
