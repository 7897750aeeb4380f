namespace CalneDor.Blazor.WebUI.Components.Design
{
    using CalneDor.UIOrchestration.Design;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Manage Risk Declarations
    /// </summary>
    /// <remarks>
    /// Visual representation of manage Risk Declarations. Developers use this component to identify
    /// and declare risks to themselves and to third-parties using components that result from designing
    /// the Solution. These are owned by Designs.
    /// 
    /// Use cases: 
    /// UC1 - Developer wants to identify and declare risk about a Component for self and others to see 
    /// 
    /// Items covered: 
    /// FEAT-F007
    /// COMP-F002
    /// </remarks>
    [Route("/design/risks")]
    [Layout(typeof(DesignLayout))]
    public class ManageRiskDeclarations : ComponentBase, IDisposable
    {
        [Inject]
        private ManageRiskDeclarationsViewModel _vm { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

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
            if (_vm.CurrentView == ManageRiskDeclarationsViewModel.AvailableViews.List)
            {
                builder.AddMarkupContent(0, "\t");
                builder.OpenComponent<ListRiskDeclarations>(1);
                builder.AddAttribute(2, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(3, "\r\n");
            }
            builder.AddMarkupContent(4, "\r\n");

            if (_vm.CurrentView == ManageRiskDeclarationsViewModel.AvailableViews.EditModel)
            {
                builder.AddMarkupContent(5, "\t");
                builder.OpenComponent<EditRiskDeclaration>(6);
                builder.AddAttribute(7, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(8, "\r\n");
            }
            builder.AddMarkupContent(9, "\r\n");

            if (_vm.CurrentView == ManageRiskDeclarationsViewModel.AvailableViews.CreateNew)
            {
                builder.AddMarkupContent(10, "\t");
                builder.OpenComponent<CreateRiskDeclaration>(11);
                builder.AddAttribute(12, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(13, "\r\n");
            }
        }
    }
}
