/*
 * Blazor code-behind that takes its view model from the parent component and adds no startup
 * logic.
 */
using System;
using System.Threading.Tasks;
using Csla;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using CalneDor.UIOrchestration.Languages;

namespace CalneDor.Blazor.WebUI.Components.Languages
{
	public partial class EditDataTypeConversion
	{
		/// <summary>
		/// The parent supplies this through Blazor parameter binding; nothing here assigns it.
		/// </summary>
		[Parameter] public ManageLanguagesViewModel ViewModel { get; set; }
		
		/// <summary>
		/// Only defers to the base lifecycle, so startup matches the default component behaviour.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
		}
	}
}
