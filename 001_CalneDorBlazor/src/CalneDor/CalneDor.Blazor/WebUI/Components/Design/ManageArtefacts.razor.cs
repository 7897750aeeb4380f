/*
 * Shows one of four artefact views inside the design layout, picked by the injected view model's
 * CurrentView: the list, the creation-parameters form, the artefact editor or the parent changer.
 * Each child gets the same view-model instance as ViewModel, so moving between them is done by
 * changing CurrentView. The page initialises the view model, re-renders on its OnViewChanged
 * event, and detaches from it on disposal.
 */
namespace CalneDor.Blazor.WebUI.Components.Design
{
    using CalneDor.UIOrchestration.Design;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Manage Artefacts
    /// </summary>
    /// <remarks>
    /// Visual representation of manage Artefacts.
    /// 
    /// Use cases: 
    /// UC1 - A Solution Designer wants to create new Artefacts for a Design.
    /// 
    /// Items covered: 
    /// FEAT-F003,
    /// FEAT-F004
    /// COMP-F002
    /// </remarks>
    [Route("/design/artefacts")]
    [Layout(typeof(DesignLayout))]
    public class ManageArtefacts : ComponentBase, IDisposable
    {
        [Inject]
        private ManageArtefactsViewModel _vm { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            // If InitialiseAsync does not finish synchronously, Blazor renders once while it is
            // pending and again afterwards, so BuildRenderTree can read CurrentView before
            // initialisation is done; the handler is attached only after it completes.
            await _vm.InitialiseAsync();

            _vm.OnViewChanged += OnViewChanged;
        }

        void OnViewChanged()
        {
            StateHasChanged();
        }

        public void Dispose()
        {
            // Stops the view model from calling StateHasChanged on a removed component; removing a
            // handler that was never added does nothing.
            _vm.OnViewChanged -= OnViewChanged;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Branches are tested separately, and a CurrentView matching none of the four renders
            // only whitespace. Switching views moves the component to another sequence number, so
            // the old child is disposed and a fresh one created.
            if (_vm.CurrentView == ManageArtefactsViewModel.AvailableViews.ListArtefacts)
            {
                builder.AddMarkupContent(0, "\t");
                builder.OpenComponent<ListArtefacts>(1);
                builder.AddAttribute(2, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(3, "\r\n");
            }
            builder.AddMarkupContent(4, "\r\n");

            if (_vm.CurrentView == ManageArtefactsViewModel.AvailableViews.EditArtefactCreationParameters)
            {
                builder.AddMarkupContent(5, "\t");
                builder.OpenComponent<CreateArtefact>(6);
                builder.AddAttribute(7, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(8, "\r\n");
            }
            builder.AddMarkupContent(9, "\r\n");

            if (_vm.CurrentView == ManageArtefactsViewModel.AvailableViews.EditArtefact)
            {
                builder.AddMarkupContent(10, "\t");
                builder.OpenComponent<EditArtefact>(11);
                builder.AddAttribute(12, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(13, "\r\n");
            }
            builder.AddMarkupContent(14, "\r\n");

            if (_vm.CurrentView == ManageArtefactsViewModel.AvailableViews.ChangeArtefactParent)
            {
                builder.AddMarkupContent(15, "\t");
                builder.OpenComponent<ChangeArtefactParent>(16);
                builder.AddAttribute(17, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(18, "\r\n");
            }
        }
    }
}
