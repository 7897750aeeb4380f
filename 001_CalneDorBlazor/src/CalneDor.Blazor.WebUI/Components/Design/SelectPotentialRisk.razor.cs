/*
 * Relays the selected risk from the injected view model to the parent. Once the view model has
 * initialised, the component subscribes to its selection event. Each selection is copied into
 * SelectedPotentialRiskId and passed to the optional callback. The subscription is removed on
 * disposal.
 */
namespace CalneDor.Blazor.WebUI.Components.Design;

using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

public partial class SelectPotentialRisk : IDisposable
  {
    public int SelectedPotentialRiskId { get; private set; }

    [Parameter] public Action<int> OnSelectionChanged { get; set; }

    [Inject] private UIOrchestration.Design.SelectPotentialRiskViewModel _vm { get; set; }

    protected override async Task OnInitializedAsync()
    {
      await base.OnInitializedAsync();
      await _vm.InitialiseAsync();
      // Subscribing only after InitialiseAsync means that any selection raised during
      // initialisation is not relayed.
      _vm.OnSelectionChanged += SelectionChanged;
    }

    protected override async Task OnParametersSetAsync()
    {
      await base.OnParametersSetAsync();
    }

    private void SelectionChanged()
    {
      this.SelectedPotentialRiskId = _vm.SelectedPotentialRiskId;
      OnSelectionChanged?.Invoke(SelectedPotentialRiskId);
    }

    private string GetInputId(int potentialRiskId) => $"risk-{potentialRiskId}";

    public void Dispose()
    {
      _vm.OnSelectionChanged -= SelectionChanged;
    }
  }
