/*
 * Builds a form for editing ViewModel.ChildModel, written directly against RenderTreeBuilder: four
 * labelled string inputs bound to its properties, CSLA validation messages for each field, and
 * Save and Cancel buttons. BuildRenderTree opens an EditForm whose child content is
 * RenderFormContent, and RenderFormContent calls RenderField once per property. A valid submit
 * calls ViewModel.AcceptChildEdit, an invalid one calls ValidationFailedAsync, and Cancel calls
 * CancelChildEdit. ViewModel must be set before the first render, because every field reads
 * through ViewModel.ChildModel.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Csla;
using Csla.Blazor;
using Csla.Rules;
using CalneDor.Core;
using CalneDor.UIOrchestration;
using CalneDor.UIOrchestration.Settings.PotentialRisks;
namespace CalneDor.Blazor.WebUI.Components.Settings.PotentialRisks
{
	public class EditPotentialMitigation : ComponentBase
	{
		[Parameter]
		public ManagePotentialRisksViewModel ViewModel { get; set; }

		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<h3>Edit Potential Mitigation</h3>\r\n\r\n");
			builder.OpenElement(1, "div");
			builder.AddMarkupContent(2, "\r\n\t");
			builder.OpenComponent<EditForm>(3);
			// EditForm builds its EditContext from ChildModel, so the CslaValidator and every
			// input validate against that same object.
			builder.AddAttribute(4, "Model", (object)ViewModel.ChildModel);
			builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(ViewModel.AcceptChildEdit)));
			builder.AddAttribute(6, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(ViewModel.ValidationFailedAsync)));
			builder.AddAttribute(7, "autocomplete", "off");
			// The lambda ignores the EditContext it receives and returns RenderFormContent, which
			// reaches the model through ViewModel instead.
			builder.AddAttribute(8, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
			builder.CloseComponent();
			builder.AddMarkupContent(9, "\r\n");
			builder.CloseElement();
		}

		private void RenderFormContent(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "\r\n\t\t");
			builder.OpenComponent<CslaValidator>(1);
			builder.CloseComponent();
			builder.AddMarkupContent(2, "\r\n\t\t");
			builder.OpenElement(3, "div");
			// Each field passes its own number (4 to 7) as the region sequence. Numbers inside
			// RenderField restart at 0 within that region, so the four calls can reuse 0 to 23
			// without clashing.
			RenderField<InputText>(builder, 4, "PotentialMitigationCode", "Potential Mitigation Code:", "form-input form-input-med", null,
				ViewModel.ChildModel.PotentialMitigationCode,
				value => ViewModel.ChildModel.PotentialMitigationCode = value,
				() => ViewModel.ChildModel.PotentialMitigationCode);
			RenderField<InputText>(builder, 5, "MitigationTitle", "Mitigation Title:", "form-input form-input-med", null,
				ViewModel.ChildModel.MitigationTitle,
				value => ViewModel.ChildModel.MitigationTitle = value,
				() => ViewModel.ChildModel.MitigationTitle);
			RenderField<InputText>(builder, 6, "MitigationApplicability", "Mitigation Applicability:", "form-input form-input-med", null,
				ViewModel.ChildModel.MitigationApplicability,
				value => ViewModel.ChildModel.MitigationApplicability = value,
				() => ViewModel.ChildModel.MitigationApplicability);
			// Only the description passes rows "4". The other fields pass null, so no rows
			// attribute is emitted for them.
			RenderField<InputTextArea>(builder, 7, "MitigationDescription", "Mitigation Description:", "form-input form-input-xl", "4",
				ViewModel.ChildModel.MitigationDescription,
				value => ViewModel.ChildModel.MitigationDescription = value,
				() => ViewModel.ChildModel.MitigationDescription);
			builder.AddMarkupContent(8, "\r\n\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(9, "\r\n\t\t");
			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "form-buttons");
			// The Save input has type submit, so clicking it submits the EditForm, which then runs
			// OnValidSubmit or OnInvalidSubmit. Cancel has type button, so it runs CancelChildEdit
			// without submitting.
			builder.AddMarkupContent(12, "\r\n\t\t\t<input type=\"submit\" class=\"btn btn-primary\" value=\"Save\">\r\n\t\t\t");
			builder.OpenElement(13, "button");
			builder.AddAttribute(14, "type", "button");
			builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ViewModel.CancelChildEdit)));
			builder.AddAttribute(16, "class", "btn btn-outline-secondary");
			builder.AddContent(17, "Cancel");
			builder.CloseElement();
			builder.AddMarkupContent(18, "\r\n\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(19, "\r\n\t");
		}

		private void RenderField<TInput>(RenderTreeBuilder builder, int sequence, string id, string label, string inputClass, string rows,
			string value, Action<string> setValue, Expression<Func<string>> valueExpression)
			where TInput : InputBase<string>
		{
			// For example, "MitigationTitle" gives "MitigationTitleMessages", which ties the
			// input's aria-describedby to the wrapper around its messages.
			string messagesId = id + "Messages";
			builder.OpenRegion(sequence);
			builder.AddMarkupContent(0, "\r\n\t\t\t");
			builder.OpenElement(1, "div");
			builder.AddAttribute(2, "class", "form-field");
			builder.AddMarkupContent(3, "\r\n\t\t\t\t");
			// The label's for value matches the input's Id, so clicking the label focuses that
			// input.
			builder.AddMarkupContent(4, "<label for=\"" + id + "\" class=\"form-label\">" + label + "</label>\r\n\t\t\t\t");
			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "form-input-container");
			builder.AddMarkupContent(7, "\r\n\t\t\t\t\t");
			builder.OpenComponent<TInput>(8);
			builder.AddAttribute(9, "Id", id);
			builder.AddAttribute(10, "aria-describedby", messagesId);
			builder.AddAttribute(11, "class", inputClass);
			// When rows is null, sequence 12 is skipped. That is allowed, because sequence numbers
			// only need to rise within the region.
			if (rows != null)
			{
				builder.AddAttribute(12, "rows", rows);
			}
			builder.AddAttribute(13, "autocomplete", "not-applicable");
			builder.AddAttribute(14, "Value", value);
			// The callback is created with this as its receiver, so the component re-renders after
			// setValue writes the new value into ChildModel.
			builder.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
			builder.AddAttribute(16, "ValueExpression", valueExpression);
			builder.CloseComponent();
			builder.AddMarkupContent(17, "\r\n\t\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(18, "\r\n\t\t\t\t");
			builder.OpenComponent<CslaValidationMessages<string>>(19);
			builder.AddAttribute(20, "WrapperId", messagesId);
			builder.AddAttribute(21, "WrapperClass", "form-validation-messages");
			builder.AddAttribute(22, "For", valueExpression);
			builder.CloseComponent();
			builder.AddMarkupContent(23, "\r\n\t\t\t");
			builder.CloseElement();
			builder.CloseRegion();
		}
	}
}
