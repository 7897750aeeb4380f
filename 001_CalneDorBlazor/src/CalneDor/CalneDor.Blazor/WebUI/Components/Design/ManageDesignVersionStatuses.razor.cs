/*
 * Shows one of three design-version-status views inside the settings layout, chosen by the
 * injected view model's CurrentView: the status list, the status editor, or the progress editor.
 * All three children get the same view-model instance. The page initialises that view model,
 * re-renders whenever it raises OnViewChanged, and removes the handler on disposal.
 */
namespace CalneDor.Blazor.WebUI.Components.Design
{
    using CalneDor.Blazor.WebUI.Components.Settings;
    using CalneDor.UIOrchestration.Design;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.JSInterop;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Manage Design Version Statuses
    /// Visual representation of maintenance of Design Version Statuses.
    /// Use cases: 
    /// UC1 - Maintain Design Version Statuses
    /// </summary>
    [Route("/statuses/manage")]
    [Layout(typeof(SettingsLayout))]
    public class ManageDesignVersionStatuses : ComponentBase, IDisposable
    {
        [Inject]
        private ManageDesignVersionStatusesViewModel _vm { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            // While this await is pending Blazor may render once, so the first BuildRenderTree can
            // run before initialisation ends; the handler below is attached only afterwards.
            await _vm.InitialiseAsync();

            _vm.OnViewChanged += OnViewChanged;
        }

        void OnViewChanged()
        {
            StateHasChanged();
        }

        public void Dispose()
        {
            // Without this the view model could still call StateHasChanged on a component that has
            // been removed.
            _vm.OnViewChanged -= OnViewChanged;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (_vm.CurrentView == ManageDesignVersionStatusesViewModel.AvailableViews.List)
            {
                builder.AddMarkupContent(0, "\t");
                builder.OpenComponent<ListDesignVersionStatuses>(1);
                builder.AddAttribute(2, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(3, "\r\n");
            }
            builder.AddMarkupContent(4, "\r\n");

            if (_vm.CurrentView == ManageDesignVersionStatusesViewModel.AvailableViews.EditModel)
            {
                builder.AddMarkupContent(5, "\t");
                builder.OpenComponent<EditDesignVersionStatus>(6);
                builder.AddAttribute(7, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(8, "\r\n");
            }
            builder.AddMarkupContent(9, "\r\n");

            // EditChild maps to the progress editor rather than a second status form; like the
            // other branches it is tested on its own, so an unmatched CurrentView renders only
            // whitespace.
            if (_vm.CurrentView == ManageDesignVersionStatusesViewModel.AvailableViews.EditChild)
            {
                builder.AddMarkupContent(10, "\t");
                builder.OpenComponent<EditDesignVersionStatusProgress>(11);
                builder.AddAttribute(12, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(13, "\r\n");
            }
        }
    }
}
