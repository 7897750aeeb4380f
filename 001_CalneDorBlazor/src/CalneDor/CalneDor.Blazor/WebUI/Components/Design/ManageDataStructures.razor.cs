/*
 * Shows one of seven data-structure views inside the design layout, chosen by the injected view
 * model's CurrentView: the list, add and edit forms for data structures, the field editor, and
 * edit, add and member-edit forms for fieldsets. Every child gets the same view-model instance as
 * ViewModel, so they all read and change one shared state and move between views by changing
 * CurrentView. The page initialises the view model, re-renders on OnViewChanged, and detaches the
 * handler on disposal.
 */
namespace CalneDor.Blazor.WebUI.Components.Design
{
    using CalneDor.UIOrchestration.Design;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Manage Data Structures
    /// </summary>
    /// <remarks>
    /// Visual representation of manage DataStructures.
    /// 
    /// Use cases: 
    /// UC1 - A Solution Designer wants to create new Data Structures for a Design.
    /// 
    /// Items covered: 
    /// FEAT-F011,
    /// FEAT-F004
    /// COMP-F002
    /// </remarks>
    [Route("/design/datastructures")]
    [Layout(typeof(DesignLayout))]
    public class ManageDataStructures : ComponentBase, IDisposable
    {
        /// <summary>
        /// Injected by the container; it is read on every render and handed to whichever child is
        /// shown.
        /// </summary>
        [Inject]
        private ManageDataStructuresViewModel _vm { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            // A pending InitialiseAsync lets Blazor render once early, so BuildRenderTree may see
            // CurrentView before initialisation ends; OnViewChanged is hooked only after it
            // completes.
            await _vm.InitialiseAsync();

            _vm.OnViewChanged += OnViewChanged;
        }

        void OnViewChanged()
        {
            StateHasChanged();
        }

        public void Dispose()
        {
            // Detaches so the view model no longer calls StateHasChanged on this removed
            // component.
            _vm.OnViewChanged -= OnViewChanged;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Each view owns its own block of sequence numbers, five apart. Moving from
            // EditDataStructure to EditField drops the component at 11 and adds one at 16, so
            // EditField starts as a new instance with no component state carried over.
            if (_vm.CurrentView == ManageDataStructuresViewModel.AvailableViews.ListDataStructures)
            {
                builder.AddMarkupContent(0, "\t");
                builder.OpenComponent<ListDataStructures>(1);
                builder.AddAttribute(2, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(3, "\r\n");
            }
            builder.AddMarkupContent(4, "\r\n");

            if (_vm.CurrentView == ManageDataStructuresViewModel.AvailableViews.AddDataStructure)
            {
                builder.AddMarkupContent(5, "\t");
                builder.OpenComponent<CreateDataStructure>(6);
                builder.AddAttribute(7, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(8, "\r\n");
            }
            builder.AddMarkupContent(9, "\r\n");

            if (_vm.CurrentView == ManageDataStructuresViewModel.AvailableViews.EditDataStructure)
            {
                builder.AddMarkupContent(10, "\t");
                builder.OpenComponent<EditDataStructure>(11);
                builder.AddAttribute(12, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(13, "\r\n");
            }
            builder.AddMarkupContent(14, "\r\n");

            if (_vm.CurrentView == ManageDataStructuresViewModel.AvailableViews.EditField)
            {
                builder.AddMarkupContent(15, "\t");
                builder.OpenComponent<EditField>(16);
                builder.AddAttribute(17, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(18, "\r\n");
            }
            builder.AddMarkupContent(19, "\r\n");

            // EditFieldset is tested before AddFieldset, but the checks are independent, so their
            // order does not change which child appears; a CurrentView matching none of the seven
            // renders only whitespace.
            if (_vm.CurrentView == ManageDataStructuresViewModel.AvailableViews.EditFieldset)
            {
                builder.AddMarkupContent(20, "\t");
                builder.OpenComponent<EditFieldset>(21);
                builder.AddAttribute(22, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(23, "\r\n");
            }
            builder.AddMarkupContent(24, "\r\n");

            if (_vm.CurrentView == ManageDataStructuresViewModel.AvailableViews.AddFieldset)
            {
                builder.AddMarkupContent(25, "\t");
                builder.OpenComponent<CreateFieldset>(26);
                builder.AddAttribute(27, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(28, "\r\n");
            }
            builder.AddMarkupContent(29, "\r\n");

            if (_vm.CurrentView == ManageDataStructuresViewModel.AvailableViews.EditFieldsetMember)
            {
                builder.AddMarkupContent(30, "\t");
                builder.OpenComponent<EditFieldsetMember>(31);
                builder.AddAttribute(32, "ViewModel", _vm);
                builder.CloseComponent();
                builder.AddMarkupContent(33, "\r\n");
            }
        }
    }
}
