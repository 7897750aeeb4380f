namespace CalneDor.Blazor.WebUI.Components.Design;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using CalneDor.UIOrchestration.Design;

public partial class SelectPotentialRiskAndMitigations
{
  // actions that can be overridden by the parent component
  // These are mostly useful for when selecting potential risk and mitigations aren't routable
  // pages.

  // Action to call when a selected potential risk changes.
  [Parameter]
  public Action<int> OnSelectedRiskChanged { get; set; }

  // Action to call when the selected potential mitigations change.
  [Parameter]
  public Action<IList<int>> OnSelectedMitigationsChanged { get; set; }

  [Inject] private SelectPotentialRiskAndMitigationsViewModel _vm { get; set; }

  protected override async Task OnInitializedAsync()
  {
    await base.OnInitializedAsync();
  }

  private void SelectedPotentialRiskChanged(int selectedPotentialRiskId)
  {
    _vm.SelectedPotentialRiskChanged(selectedPotentialRiskId);
    OnSelectedRiskChanged?.Invoke(selectedPotentialRiskId);
  }

  private void SelectedPotentialMitigationsChanged(IList<int> selectedPotentialMitigationIds)
  {
    _vm.SelectedPotentialMitigationsChanged(selectedPotentialMitigationIds);
    OnSelectedMitigationsChanged?.Invoke(selectedPotentialMitigationIds);
  }
}
