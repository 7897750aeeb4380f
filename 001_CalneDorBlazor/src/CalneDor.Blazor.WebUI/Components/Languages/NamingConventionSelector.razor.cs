/*
 * Selector component whose short Value, ValueChanged and ValueExpression parameters follow
 * Blazor's two-way binding convention, so a parent can bind it with @bind-Value, and any
 * attributes matching no parameter are gathered into UnmatchedAttributes.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

using CalneDor.UIOrchestration.Languages;

using Microsoft.AspNetCore.Components;

#pragma warning disable 1591

namespace CalneDor.Blazor.WebUI.Components.Languages
{
	public partial class NamingConventionSelector : ComponentBase
	{
		[Inject]
		private NamingConventionSelectorViewModel ViewModel { get; set; }

		[Parameter(CaptureUnmatchedValues = true)]
		public Dictionary<string, object> UnmatchedAttributes { get; set; }

		[Parameter]
		public short Value { get; set; }

		[Parameter]
		public EventCallback<short> ValueChanged { get; set; }

		[Parameter]
		public Expression<Func<short>> ValueExpression { get; set; }

		protected override async Task OnInitializedAsync()
		{
			// Initialisation is delegated to the injected view model's own OnInitializedAsync.
			await ViewModel.OnInitializedAsync();
		}
	}
}
