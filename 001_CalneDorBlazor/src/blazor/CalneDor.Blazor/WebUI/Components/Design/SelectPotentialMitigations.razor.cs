/*
 * Checkbox list of potential mitigations for the risk named by PotentialRiskId, rendered only once
 * the injected view model reports IsLoaded. Each checkbox change calls the view model's
 * SelectPotentialMitigation; whenever the view model raises SelectionChanged, its selected ids are
 * copied into SelectedPotentialMitigationIds and that list is passed to OnSelectionChanged.
 * PotentialRiskId is pushed into the view model on every parameter set, followed by the view
 * model's own OnParametersSetAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CalneDor.Core.Settings.PotentialRisks;
using CalneDor.UIOrchestration.Design;
using Microsoft.AspNetCore.Components;

namespace CalneDor.Blazor.WebUI.Components.Design
{
	public class SelectPotentialMitigations
		: ComponentBase, IDisposable
	{
		/// <summary>
		/// A plain Action rather than an EventCallback, so invoking it does not by itself make the
		/// parent re-render.
		/// </summary>
		[Parameter]
		public Action<IList<int>> OnSelectionChanged { get; set; }
		[Parameter]
		public int PotentialRiskId { get; set; }
		[Inject]
		private SelectPotentialMitigationsViewModel _vm { get; set; }
		[Parameter]
		public List<int> SelectedPotentialMitigationIds { get; set; } = new List<int>();

		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
    if (_vm.IsLoaded)
    {
      __builder.AddMarkupContent(0, "\t");
      __builder.AddMarkupContent(1, "<h4>Select Potential Mitigations</h4>\r\n");
      __builder.AddMarkupContent(2, "\t");
      __builder.OpenElement(3, "div");
      __builder.AddMarkupContent(4, "\r\n\t\t");
      __builder.OpenElement(5, "div");
      __builder.AddAttribute(6, "class", "list-grid select-potential-mitigations-grid");
      __builder.AddMarkupContent(7, "\r\n\t\t\t<div class=\"list-grid-header PotentialMitigation-field-checkboxes\"></div>\r\n\t\t\t");
      __builder.AddMarkupContent(8, "<div class=\"list-grid-header PotentialMitigation-field-name\">Name</div>\r\n");
      foreach (var info in _vm.List)
      {
        __builder.AddMarkupContent(9, "\t\t\t\t");
        __builder.OpenElement(10, "div");
        __builder.AddMarkupContent(11, "\r\n\t\t\t\t\t");
        __builder.OpenElement(12, "input");
        __builder.AddAttribute(13, "type", "checkbox");
        __builder.AddAttribute(14, "id", (object)GetInputId(info.PotentialMitigationId));
        __builder.AddAttribute(15, "name", "mitigations");
        // The lambda captures info per iteration, so each checkbox reports its own
        // PotentialMitigationId; the ChangeEventArgs, including the new checked state, are not
        // passed on.
        __builder.AddAttribute(16, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => _vm.SelectPotentialMitigation(info.PotentialMitigationId)));
        __builder.AddAttribute(17, "class", "form-input form-input-xs");
        // Keying on the mitigation id keeps each checkbox element matched to its mitigation when
        // the list changes order.
        __builder.SetKey(info.PotentialMitigationId);
        __builder.CloseElement();
        __builder.AddMarkupContent(18, "\r\n\t\t\t\t");
        __builder.CloseElement();
        __builder.AddMarkupContent(19, "\r\n\t\t\t\t");
        __builder.OpenElement(20, "div");
        __builder.AddMarkupContent(21, "\r\n\t\t\t\t\t");
        __builder.OpenElement(22, "label");
        __builder.AddAttribute(23, "for", GetInputId(info.PotentialMitigationId));
        __builder.AddContent(24, info.MitigationTitle);
        __builder.CloseElement();
        __builder.AddMarkupContent(25, "\r\n\t\t\t\t");
        __builder.CloseElement();
        __builder.AddMarkupContent(26, "\r\n");
      }
      __builder.AddMarkupContent(27, "\t\t");
      __builder.CloseElement();
      __builder.AddMarkupContent(28, "\r\n\t");
      __builder.CloseElement();
      __builder.AddMarkupContent(29, "\r\n");
    }
  }
		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
			// InitialiseAsync is awaited here before ComponentBase calls OnParametersSetAsync, so
			// the view model is initialised before PotentialRiskId is first assigned.
			await _vm.InitialiseAsync();
			_vm.SelectionChanged += SelectionChanged;
		}

		/// <inheritdoc />
		protected override async Task OnParametersSetAsync()
		{
			await base.OnParametersSetAsync();
			// Runs on every parameter update, not just the first, so a new PotentialRiskId from
			// the parent reaches the view model each time.
			_vm.PotentialRiskId = PotentialRiskId;
			await _vm.OnParametersSetAsync();
		}

		private void SelectionChanged()
		{
			// Clear then AddRange updates the existing list in place, so a list the parent passed
			// in also changes; e.g. view model ids 3 and 7 replace whatever the list held before.
			SelectedPotentialMitigationIds.Clear();
			SelectedPotentialMitigationIds.AddRange(_vm.SelectedPotentialMitigationIds);
			OnSelectionChanged?.Invoke(SelectedPotentialMitigationIds);
		}
		
		private string GetInputId(int potentialMitigationId)
		{
			// Id 12 gives "mitigation-12"; the checkbox id and the label's for share this value,
			// so clicking the label toggles the box.
			return $"mitigation-{potentialMitigationId}";
		}

		/// <inheritdoc />
		public void Dispose()
		{
			_vm.SelectionChanged -= SelectionChanged;
		}
	}
}
