/*
 * Renders an edit form for the risk declaration held by a view model that the parent component
 * supplies. The form has inputs for the title, risk description and mitigation of ViewModel.Model.
 * Each input writes into that model as it changes, and the CSLA validator decides whether a submit
 * is valid. A valid Save calls AcceptModelEditAsync, while Cancel calls CancelModelEdit without
 * submitting or validating. Nothing here loads data or checks for null, so the parent must set
 * ViewModel, with its Model, before this renders.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using CalneDor.UIOrchestration.Design;
using Microsoft.AspNetCore.Components;
using Csla.Blazor;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace CalneDor.Blazor.WebUI.Components.Design
{
	/// <summary>
	/// Has no route, so it appears only where another component places it and passes in the view
	/// model.
	/// </summary>
	public class EditRiskDeclaration : ComponentBase
	{
		[Parameter] public ManageRiskDeclarationsViewModel ViewModel { get; set; }
		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<h3>Edit Risk Declaration</h3>\r\n\r\n");
			builder.OpenElement(1, "div");
			builder.AddMarkupContent(2, "\r\n\t");
			builder.OpenComponent<EditForm>(3);
			// Read with no guard: a null ViewModel throws here, and EditForm needs a non-null
			// Model when no EditContext is given.
			builder.AddAttribute(4, "Model", (object)ViewModel.Model);
			// Runs only when validation through the EditContext passes; binding the callback to
			// this component makes it re-render once the task finishes.
			builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(ViewModel.AcceptModelEditAsync)));
			builder.AddAttribute(6, "autocomplete", "off");
			// Ignores the EditContext argument and always emits BuildFormContent, which uses
			// sequence numbers 8 to 94; the outer markup resumes at 95 so no number is shared.
			builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
			builder.CloseComponent();
			builder.AddMarkupContent(95, "\r\n");
			builder.CloseElement();
		}

		/// <summary>
		/// Builds three fields on one pattern. Each has a label whose for matches the input Id, an
		/// input bound two-way to one Model property, and a message block whose WrapperId matches
		/// the input's aria-describedby. A new field needs the same pattern with fresh constant
		/// sequence numbers, since the renderer matches frames between renders by them.
		/// </summary>
		private void BuildFormContent(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(8, "\r\n\t\t");
			// Placed inside the EditForm so that it attaches to the form's EditContext and feeds
			// the model's CSLA rule results into validation.
			builder.OpenComponent<CslaValidator>(9);
			builder.CloseComponent();
			builder.AddMarkupContent(10, "\r\n\t\t");

			builder.OpenElement(11, "div");
			builder.AddMarkupContent(12, "\r\n\t\t\t");

			// Risk title
			builder.OpenElement(13, "div");
			builder.AddAttribute(14, "class", "form-field");
			builder.AddMarkupContent(15, "\r\n\t\t\t\t");
			builder.AddMarkupContent(16, "<label for=\"RiskTitle\" class=\"form-label\">Risk Title:</label>\r\n\t\t\t\t");
			builder.OpenElement(17, "div");
			builder.AddAttribute(18, "class", "form-input-container");
			builder.AddMarkupContent(19, "\r\n\t\t\t\t\t");
			// A single-line input, unlike the two ten-row text areas below; ValueExpression ties
			// its validation state to RiskTitle.
			builder.OpenComponent<InputText>(20);
			builder.AddAttribute(21, "Id", "RiskTitle");
			builder.AddAttribute(22, "aria-describedby", "RiskTitleMessages");
			builder.AddAttribute(23, "class", "form-input form-input-med");
			builder.AddAttribute(24, "autocomplete", "not-applicable");
			builder.AddAttribute(25, "Value", ViewModel.Model.RiskTitle);
			builder.AddAttribute(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Model.RiskTitle = value));
			builder.AddAttribute(27, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.Model.RiskTitle));
			builder.CloseComponent();
			builder.AddMarkupContent(28, "\r\n\t\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(29, "\r\n\t\t\t\t");
			// Shows only RiskTitle messages, because its For expression names the property that
			// the input is bound to.
			builder.OpenComponent<CslaValidationMessages<string>>(30);
			builder.AddAttribute(31, "WrapperId", "RiskTitleMessages");
			builder.AddAttribute(32, "WrapperClass", "form-validation-messages");
			builder.AddAttribute(33, "For", (Expression<Func<string>>)(() => ViewModel.Model.RiskTitle));
			builder.CloseComponent();
			builder.AddMarkupContent(34, "\r\n\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(35, "\r\n\t\t\t");

			// Risk description
			builder.OpenElement(36, "div");
			builder.AddAttribute(37, "class", "form-field");
			builder.AddMarkupContent(38, "\r\n\t\t\t\t");
			builder.AddMarkupContent(39, "<label for=\"RiskDescription\" class=\"form-label\">Risk Description:</label>\r\n\t\t\t\t");
			builder.OpenElement(40, "div");
			builder.AddAttribute(41, "class", "form-input-container");
			builder.AddMarkupContent(42, "\r\n\t\t\t\t\t");
			// Same binding pattern as the title, but for RiskDescription and with the wider
			// form-input-xl class.
			builder.OpenComponent<InputTextArea>(43);
			builder.AddAttribute(44, "rows", "10");
			builder.AddAttribute(45, "Id", "RiskDescription");
			builder.AddAttribute(46, "aria-describedby", "RiskDescriptionMessages");
			builder.AddAttribute(47, "class", "form-input form-input-xl");
			builder.AddAttribute(48, "autocomplete", "not-applicable");
			builder.AddAttribute(49, "Value", ViewModel.Model.RiskDescription);
			builder.AddAttribute(50, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Model.RiskDescription = value));
			builder.AddAttribute(51, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.Model.RiskDescription));
			builder.CloseComponent();
			builder.AddMarkupContent(52, "\r\n\t\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(53, "\r\n\t\t\t\t");
			builder.OpenComponent<CslaValidationMessages<string>>(54);
			builder.AddAttribute(55, "WrapperId", "RiskDescriptionMessages");
			builder.AddAttribute(56, "WrapperClass", "form-validation-messages");
			builder.AddAttribute(57, "For", (Expression<Func<string>>)(() => ViewModel.Model.RiskDescription));
			builder.CloseComponent();
			builder.AddMarkupContent(58, "\r\n\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(59, "\r\n\t\t\t");

			// Mitigation description
			builder.OpenElement(60, "div");
			builder.AddAttribute(61, "class", "form-field");
			builder.AddMarkupContent(62, "\r\n\t\t\t\t");
			builder.AddMarkupContent(63, "<label for=\"MitigationDescription\" class=\"form-label\">Mitigation Description:</label>\r\n\t\t\t\t");
			builder.OpenElement(64, "div");
			builder.AddAttribute(65, "class", "form-input-container");
			builder.AddMarkupContent(66, "\r\n\t\t\t\t\t");
			// Bound to MitigationDescription, whose messages appear in the block with WrapperId
			// MitigationDescriptionMessages.
			builder.OpenComponent<InputTextArea>(67);
			builder.AddAttribute(68, "rows", "10");
			builder.AddAttribute(69, "Id", "MitigationDescription");
			builder.AddAttribute(70, "aria-describedby", "MitigationDescriptionMessages");
			builder.AddAttribute(71, "class", "form-input form-input-xl");
			builder.AddAttribute(72, "autocomplete", "not-applicable");
			builder.AddAttribute(73, "Value", ViewModel.Model.MitigationDescription);
			builder.AddAttribute(74, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Model.MitigationDescription = value));
			builder.AddAttribute(75, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.Model.MitigationDescription));
			builder.CloseComponent();
			builder.AddMarkupContent(76, "\r\n\t\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(77, "\r\n\t\t\t\t");
			builder.OpenComponent<CslaValidationMessages<string>>(78);
			builder.AddAttribute(79, "WrapperId", "MitigationDescriptionMessages");
			builder.AddAttribute(80, "WrapperClass", "form-validation-messages");
			builder.AddAttribute(81, "For", (Expression<Func<string>>)(() => ViewModel.Model.MitigationDescription));
			builder.CloseComponent();
			builder.AddMarkupContent(82, "\r\n\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(83, "\r\n\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(84, "\r\n\t\t");

			// Buttons
			builder.OpenElement(85, "div");
			builder.AddAttribute(86, "class", "form-buttons");
			// Submitting through Save runs validation first, and AcceptModelEditAsync runs only if
			// validation passes.
			builder.AddMarkupContent(87, "\r\n\t\t\t<input type=\"submit\" class=\"btn btn-primary\" value=\"Save\">\r\n\t\t\t");
			builder.OpenElement(88, "button");
			// The button type stops this from submitting the form, so cancelling neither validates
			// nor calls AcceptModelEditAsync.
			builder.AddAttribute(89, "type", "button");
			// The synchronous CancelModelEdit is wrapped in an EventCallback bound to this
			// component, so the component re-renders after it runs.
			builder.AddAttribute(90, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ViewModel.CancelModelEdit)));
			builder.AddAttribute(91, "class", "btn btn-outline-secondary");
			builder.AddContent(92, "Cancel");
			builder.CloseElement();
			builder.AddMarkupContent(93, "\r\n\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(94, "\r\n\t");
		}
	}
}
