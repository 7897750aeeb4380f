/*
 * Renders the system edit form for the shared systems view model. It binds SystemName and
 * CodingStandardId directly to ViewModel.Model. CslaValidator supplies validation. Save submits
 * the form, and AcceptModelEditAsync runs only when validation passes. Cancel calls
 * CancelModelEdit without submitting.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Csla.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using CalneDor.UIOrchestration.Systems;

namespace CalneDor.Blazor.WebUI.Components.Systems
{
	public class EditSystem : ComponentBase
	{
		[Parameter]
		public ManageSystemsViewModel ViewModel { get; set; }

		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<h3>Edit System</h3>\r\n\r\n");

			builder.OpenElement(1, "div");
			builder.OpenComponent<EditForm>(2);
			builder.AddAttribute(3, "Model", ViewModel.Model);
			builder.AddAttribute(4, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ViewModel.AcceptModelEditAsync));
			builder.AddAttribute(5, "autocomplete", "off");
			// The lambda ignores the EditContext and returns the BuildFormContent method group as
			// the fragment, so the form content reads the model through ViewModel.
			builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
			builder.CloseComponent();
			builder.CloseElement();
		}

		/// <summary>
		/// Sequence numbers start again at 0 because this builder belongs to a separate fragment.
		/// </summary>
		private void BuildFormContent(RenderTreeBuilder form)
		{
			// Validation messages for the model come from CslaValidator. Without it, OnValidSubmit
			// would run without those checks.
			form.OpenComponent<CslaValidator>(0);
			form.CloseComponent();

			form.OpenElement(1, "div");

			form.OpenElement(2, "div");
			form.AddAttribute(3, "class", "form-field");
			form.AddMarkupContent(4, "<label for=\"SystemName\" class=\"form-label\">System Name:</label>\r\n");
			form.OpenElement(5, "div");
			form.AddAttribute(6, "class", "form-input-container");
			form.OpenComponent<InputText>(7);
			form.AddAttribute(8, "Id", "SystemName");
			// aria-describedby matches the WrapperId set on the messages component below, which
			// links the input to its messages for assistive technology.
			form.AddAttribute(9, "aria-describedby", "SystemNameMessages");
			form.AddAttribute(10, "class", "form-input form-input-med");
			form.AddAttribute(11, "autocomplete", "not-applicable");
			form.AddAttribute(12, "Value", ViewModel.Model.SystemName);
			// Edits write straight into the model, so a change stays in the model even if the user
			// later cancels.
			form.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Model.SystemName = value));
			form.AddAttribute(14, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.Model.SystemName));
			form.CloseComponent();
			form.CloseElement();
			form.OpenComponent<CslaValidationMessages<string>>(15);
			form.AddAttribute(16, "WrapperId", "SystemNameMessages");
			form.AddAttribute(17, "WrapperClass", "form-validation-messages");
			// For uses the same expression as ValueExpression. Both then point at the same field,
			// which is where this component finds its messages.
			form.AddAttribute(18, "For", (Expression<Func<string>>)(() => ViewModel.Model.SystemName));
			form.CloseComponent();
			form.CloseElement();

			form.OpenElement(19, "div");
			form.AddAttribute(20, "class", "form-field");
			form.AddMarkupContent(21, "<label for=\"CodingStandardId\" class=\"form-label\">Coding Standard:</label>\r\n");
			form.OpenElement(22, "div");
			form.AddAttribute(23, "class", "form-input-container");
			// The extra attributes have no matching parameters on the selector, so its
			// AdditionalAttributes captures them and copies them onto its select.
			form.OpenComponent<CodingStandardSelector>(24);
			form.AddAttribute(25, "Id", "CodingStandardId");
			form.AddAttribute(26, "aria-describedby", "CodingStandardIdMessages");
			form.AddAttribute(27, "class", "form-input form-input-med");
			form.AddAttribute(28, "autocomplete", "not-applicable");
			form.AddAttribute(29, "Value", ViewModel.Model.CodingStandardId);
			// The selector wraps this callback again, and the int parsed from the chosen option
			// lands in CodingStandardId.
			form.AddAttribute(30, "ValueChanged", EventCallback.Factory.Create<int>(this, value => ViewModel.Model.CodingStandardId = value));
			form.AddAttribute(31, "ValueExpression", (Expression<Func<int>>)(() => ViewModel.Model.CodingStandardId));
			form.CloseComponent();
			form.CloseElement();
			form.OpenComponent<CslaValidationMessages<int>>(32);
			form.AddAttribute(33, "WrapperId", "CodingStandardIdMessages");
			form.AddAttribute(34, "WrapperClass", "form-validation-messages");
			form.AddAttribute(35, "For", (Expression<Func<int>>)(() => ViewModel.Model.CodingStandardId));
			form.CloseComponent();
			form.CloseElement();

			// Closes the div that holds both form fields.
			form.CloseElement();

			form.OpenElement(36, "div");
			form.AddAttribute(37, "class", "form-buttons");
			form.AddMarkupContent(38, "<input type=\"submit\" class=\"btn btn-primary\" value=\"Save\">\r\n");
			form.OpenElement(39, "button");
			// type="button" keeps Cancel from submitting the form, so it skips validation and
			// AcceptModelEditAsync.
			form.AddAttribute(40, "type", "button");
			form.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.CancelModelEdit));
			form.AddAttribute(42, "class", "btn btn-outline-secondary");
			form.AddContent(43, "Cancel");
			form.CloseElement();
			form.CloseElement();
		}
	}
}
