/*
 * Selector bound to a short status value through Value, ValueChanged and ValueExpression, passing
 * through any extra attributes, and loading the design version status list once at initialisation.
 */
namespace CalneDor.Blazor.WebUI.Components.Shared;
using CalneDor.Core.Design;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// Component for a design version status selector.
/// </summary>
public partial class DesignVersionStatusSelector
{
  private DesignVersionStatusList _statuses;

  [Parameter]
  public short Value { get; set; }

  [Parameter]
  public EventCallback<short> ValueChanged { get; set; }

  [Parameter]
  public System.Linq.Expressions.Expression<Func<short>> ValueExpression { get; set; }

  [Parameter(CaptureUnmatchedValues = true)]
  public Dictionary<string, object> AdditionalAttributes { get; set; }

  protected override async Task OnInitializedAsync()
  {
    await base.OnInitializedAsync();
    // The list is loaded only here, so later parameter changes don't refresh it, and it stays null
    // until this call completes.
    this._statuses = await DesignVersionStatusList.GetDesignVersionStatusListAsync(true);
  }
}
