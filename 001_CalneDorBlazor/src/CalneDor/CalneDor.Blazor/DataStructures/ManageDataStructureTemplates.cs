/*
 * Acts as the routed page for managing data structure templates, with the view model injected.
 * Each render checks the view model's CurrentView and shows the matching child screen, passing the
 * same view model to it. Child screens change views only through that view model, and its
 * OnViewChanged event makes this page re-render. The page subscribes after initialisation and
 * unsubscribes on dispose.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using CalneDor.UIOrchestration.Templating.DataStructures;

namespace CalneDor.Blazor.WebUI.Components.Templating.DataStructures
{
	[Layout(typeof(TemplatesLayout))]
	[Route("/templates/managedatastructures")]
	public class ManageDataStructureTemplates : ComponentBase, IDisposable
	{
		[Inject]
		private ManageDataStructureTemplatesViewModel _vm { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The checks are separate ifs, but CurrentView holds one value, so at most one child
			// renders. If no case matches, the page renders nothing.
			if (_vm.CurrentView == ManageDataStructureTemplatesViewModel.AvailableViews.List)
			{
				builder.OpenComponent<ListDataStructureTemplates>(0);
				builder.AddAttribute(1, "ViewModel", _vm);
				builder.CloseComponent();
			}

			if (_vm.CurrentView == ManageDataStructureTemplatesViewModel.AvailableViews.EditDataStructureTemplate)
			{
				builder.OpenComponent<EditDataStructureTemplate>(2);
				builder.AddAttribute(3, "ViewModel", _vm);
				builder.CloseComponent();
			}

			if (_vm.CurrentView == ManageDataStructureTemplatesViewModel.AvailableViews.EditFieldTemplate)
			{
				builder.OpenComponent<EditFieldTemplate>(4);
				builder.AddAttribute(5, "ViewModel", _vm);
				builder.CloseComponent();
			}

			if (_vm.CurrentView == ManageDataStructureTemplatesViewModel.AvailableViews.EditFieldsetTemplate)
			{
				builder.OpenComponent<EditFieldsetTemplate>(6);
				builder.AddAttribute(7, "ViewModel", _vm);
				builder.CloseComponent();
			}

			if (_vm.CurrentView == ManageDataStructureTemplatesViewModel.AvailableViews.AddFieldsetTemplate)
			{
				builder.OpenComponent<CreateFieldsetTemplate>(8);
				builder.AddAttribute(9, "ViewModel", _vm);
				builder.CloseComponent();
			}

			if (_vm.CurrentView == ManageDataStructureTemplatesViewModel.AvailableViews.EditFieldsetMemberTemplate)
			{
				builder.OpenComponent<EditFieldsetMemberTemplate>(10);
				builder.AddAttribute(11, "ViewModel", _vm);
				builder.CloseComponent();
			}
		}

		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();

			// Subscribing after InitialiseAsync means this handler misses view changes raised
			// during initialisation. The render Blazor does when OnInitializedAsync finishes still
			// shows the resulting view.
			await _vm.InitialiseAsync();

			_vm.OnViewChanged += OnViewChanged;
		}

		private void OnViewChanged()
		{
			StateHasChanged();
		}

		/// <summary>
		/// Unsubscribing stops the view model from calling StateHasChanged on this component after
		/// it has been disposed.
		/// </summary>
		public void Dispose()
		{
			_vm.OnViewChanged -= OnViewChanged;
		}
	}
}
