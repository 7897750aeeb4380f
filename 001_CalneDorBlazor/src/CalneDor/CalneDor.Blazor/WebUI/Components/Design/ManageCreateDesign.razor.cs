/*
 * Shows either the first-system form or the create-design form, chosen by the injected view
 * model's CurrentView, and passes both the same view model. It initialises that view model, then
 * re-renders whenever it raises OnViewChanged, and detaches the handler when disposed.
 */
namespace CalneDor.Blazor.WebUI.Components.Design
{
    using CalneDor.UIOrchestration.Design;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Manage Create Design
    /// </summary>
    /// <remarks>
    /// Visual representation of manage Create Design.
    /// 
    /// Use cases: 
    /// UC1 - First time user wants to create design.
    /// 
    /// Items covered: 
    /// FEAT-F002,
    /// FEAT-F004,
    /// FEAT-F001
    /// </remarks>
    [Route("/design/create")]
    public class ManageCreateDesign : ComponentBase, IDisposable
    {
        [Inject]
        private CreateDesignViewModel _vm { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            // Blazor may render while this await is pending, so CurrentView can be read before
            // initialisation finishes; the subscription below starts only afterwards.
            await _vm.InitialiseAsync();

            _vm.OnViewChanged += OnViewChanged;
        }

        void OnViewChanged()
        {
            StateHasChanged();
        }

        public void Dispose()
        {
            _vm.OnViewChanged -= OnViewChanged;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The two checks are independent; a CurrentView that matches neither leaves only
            // whitespace on the page.
            if (_vm.CurrentView == CreateDesignViewModel.AvailableViews.CreateFirstSystem)
            {
                builder.AddMarkupContent(0, "\t");
                builder.OpenComponent<CreateFirstSystem>(1);
                builder.AddAttribute(2, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(3, "\r\n");
            }
            builder.AddMarkupContent(4, "\r\n");

            if (_vm.CurrentView == CreateDesignViewModel.AvailableViews.CreateDesign)
            {
                builder.AddMarkupContent(5, "\t");
                builder.OpenComponent<CreateDesign>(6);
                builder.AddAttribute(7, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(8, "\r\n");
            }
        }
    }
}
