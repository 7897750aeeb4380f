/*
 * Renders a picker for one potential risk and its mitigations, followed by Accept and Cancel
 * buttons, and passes the chosen ids to the view model. The child picker reports each change
 * through two callbacks. The risk callback stores the id and enables Accept once a real risk is
 * chosen. The mitigation callback only refreshes the stored id list. Accept sends both stored
 * selections to BeginAddModelAsync, and Cancel calls CancelModelEdit directly.
 */
using CalneDor.UIOrchestration.Design;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Blazor.WebUI.Components.Design
{
	public class CreateRiskDeclaration : ComponentBase
	{
		#region Injection properties
		[Parameter]
		public ManageRiskDeclarationsViewModel ViewModel { get; set; }
		#endregion

		#region State properties
		private bool DisableAccept { get; set; } = true;
		#endregion

		#region Privates
		/// <summary>
		/// -1 means no risk is chosen yet, the same value Risk_SelectionChanged checks to keep
		/// Accept disabled.
		/// </summary>
		private int _selectedPotentialRiskId = -1;
		/// <summary>
		/// The same list instance is kept for the component's lifetime and refilled in place.
		/// </summary>
		private List<int> _selectedPotentialMitigationIds = new List<int>();
		#endregion

		#region Rendering
		/// <summary>
		/// The sequence numbers are fixed literals that Blazor's diffing matches between renders,
		/// so each must stay tied to its position in the tree.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<SelectPotentialRiskAndMitigations>(0);
			builder.AddAttribute(1, "OnSelectedRiskChanged", new Action<int>(Risk_SelectionChanged));
			builder.AddAttribute(2, "OnSelectedMitigationsChanged", new Action<IList<int>>(Mitigations_SelectionChanged));
			builder.CloseComponent();
			builder.AddMarkupContent(3, "\r\n\r\n");

			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "action-buttons");
			builder.AddMarkupContent(6, "\r\n\t");

			builder.OpenElement(7, "button");
			builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(CreateRiskDeclarationAsync)));
			builder.AddAttribute(9, "disabled", DisableAccept);
			builder.AddAttribute(10, "class", "btn btn-primary");
			builder.AddContent(11, "Accept");
			builder.CloseElement();
			builder.AddMarkupContent(12, "\r\n\t");

			builder.OpenElement(13, "button");
			// The delegate is bound to ViewModel at render time, so a null ViewModel makes
			// rendering fail.
			builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ViewModel.CancelModelEdit)));
			builder.AddAttribute(15, "class", "btn btn-outline-secondary");
			builder.AddContent(16, "Cancel");
			builder.CloseElement();
			builder.AddMarkupContent(17, "\r\n");

			builder.CloseElement();
		}
		#endregion

		#region Events
		private void Risk_SelectionChanged(int selectedPotentialRiskId)
		{
			_selectedPotentialRiskId = selectedPotentialRiskId;
			// Choosing risk 5 enables Accept, and a later report of -1 disables it again.
			DisableAccept = selectedPotentialRiskId == -1;

			// The child gets a plain Action rather than an EventCallback, so no re-render follows
			// unless it is requested here.
			StateHasChanged();
		}

		private void Mitigations_SelectionChanged(IList<int> selectedPotentialMitigationIds)
		{
			// Clearing first replaces the previous selection instead of appending to it. No
			// re-render is requested because nothing rendered depends on this list.
			_selectedPotentialMitigationIds.Clear();
			_selectedPotentialMitigationIds.AddRange(selectedPotentialMitigationIds);
		}
		#endregion

		#region Command methods
		private async Task CreateRiskDeclarationAsync()
		{
			// The stored list itself is passed, not a snapshot.
			await ViewModel.BeginAddModelAsync(_selectedPotentialRiskId, _selectedPotentialMitigationIds);
		}
		#endregion
	}
}
