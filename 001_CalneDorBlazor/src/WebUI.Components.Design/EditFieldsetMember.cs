/*
 * Renders an edit form for the view model's current fieldset member, with a dropdown that picks
 * its field by FieldId, CSLA validation messages, and Save and Cancel buttons. BuildRenderTree
 * binds an EditForm to ViewModel.FieldsetMember and passes BuildFormContent as the child content.
 * BuildFieldOptions fills the dropdown from ViewModel.Model.Fields. A valid submit calls
 * AcceptFieldsetMemberEdit, and Cancel calls CancelFieldsetMemberEdit.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Csla.Blazor;
using CalneDor.UIOrchestration.Design;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace CalneDor.Blazor.WebUI.Components.Design
{
	public class EditFieldsetMember : ComponentBase
	{
		/// <summary>
		/// Must be set before rendering, since each render reads both ViewModel.FieldsetMember and
		/// ViewModel.Model.
		/// </summary>
		[Parameter]
		public ManageDataStructuresViewModel ViewModel { get; set; }

		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<h3>Edit FieldsetMember</h3>\r\n\r\n");
			builder.OpenElement(1, "div");
			builder.AddMarkupContent(2, "\r\n\t");
			builder.OpenComponent<EditForm>(3);
			builder.AddAttribute(4, "Model", (object)ViewModel.FieldsetMember);
			// Runs only after validation passes, and the Save input below is what triggers it.
			builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(ViewModel.AcceptFieldsetMemberEdit)));
			builder.AddAttribute(6, "autocomplete", "off");
			builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
			builder.CloseComponent();
			builder.AddMarkupContent(55, "\r\n");
			builder.CloseElement();
		}

		private void BuildFormContent(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(8, "\r\n\t\t");
			// Connects CSLA rules to the cascaded EditContext, so FieldId's messages and the
			// valid-submit check follow the member's rules.
			builder.OpenComponent<CslaValidator>(9);
			builder.CloseComponent();
			builder.AddMarkupContent(10, "\r\n\t\t");

			builder.OpenElement(11, "div");
			builder.AddMarkupContent(12, "\r\n\t\t\t");
			builder.OpenElement(13, "div");
			builder.AddAttribute(14, "class", "form-field");
			builder.AddMarkupContent(15, "\r\n\t\t\t\t");
			builder.AddMarkupContent(16, "<label for=\"FieldId\" class=\"form-label\">Field:</label>\r\n\t\t\t\t");
			builder.OpenElement(17, "div");
			builder.AddAttribute(18, "class", "form-input-container");
			builder.AddMarkupContent(19, "\r\n\t\t\t\t\t");
			// Bound two ways to FieldsetMember.FieldId: a selection writes the chosen int back
			// through ValueChanged, and ValueExpression ties the validation messages to FieldId.
			builder.OpenComponent<InputSelectNumber<int>>(20);
			builder.AddAttribute(21, "Id", "FieldId");
			builder.AddAttribute(22, "aria-describedby", "FieldIdMessages");
			builder.AddAttribute(23, "class", "form-input form-input-med");
			builder.AddAttribute(24, "autocomplete", "not-applicable");
			builder.AddAttribute(25, "Value", ViewModel.FieldsetMember.FieldId);
			builder.AddAttribute(26, "ValueChanged", EventCallback.Factory.Create<int>(this, (Action<int>)(value => ViewModel.FieldsetMember.FieldId = value)));
			builder.AddAttribute(27, "ValueExpression", (Expression<Func<int>>)(() => ViewModel.FieldsetMember.FieldId));
			// The options are this component's child content. Their sequence numbers (29 to 35)
			// sit between the select's attributes and the markup that follows, which is why the
			// next number is 36.
			builder.AddAttribute(28, "ChildContent", (RenderFragment)BuildFieldOptions);
			builder.CloseComponent();
			builder.AddMarkupContent(36, "\r\n\t\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(37, "\r\n\t\t\t\t");
			builder.OpenComponent<CslaValidationMessages<int>>(38);
			builder.AddAttribute(39, "WrapperId", "FieldIdMessages");
			builder.AddAttribute(40, "WrapperClass", "form-validation-messages");
			builder.AddAttribute(41, "For", (Expression<Func<int>>)(() => ViewModel.FieldsetMember.FieldId));
			builder.CloseComponent();
			builder.AddMarkupContent(42, "\r\n\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(43, "\r\n\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(44, "\r\n\t\t");

			builder.OpenElement(45, "div");
			builder.AddAttribute(46, "class", "form-buttons");
			builder.AddMarkupContent(47, "\r\n\t\t\t<input type=\"submit\" class=\"btn btn-primary\" value=\"Save\">\r\n\t\t\t");
			builder.OpenElement(48, "button");
			builder.AddAttribute(49, "type", "button");
			// Cancel is type button, so it leaves the edit without submitting or validating.
			builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ViewModel.CancelFieldsetMemberEdit)));
			builder.AddAttribute(51, "class", "btn btn-outline-secondary");
			builder.AddContent(52, "Cancel");
			builder.CloseElement();
			builder.AddMarkupContent(53, "\r\n\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(54, "\r\n\t");
		}

		private void BuildFieldOptions(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(29, "\r\n");
			// Renders one option per field, with FieldId as its value and FieldName as its label.
			// If there are no fields, the dropdown has no options.
			foreach (var field in ViewModel.Model.Fields)
			{
				builder.AddMarkupContent(30, "\t\t\t\t\t\t\t");
				builder.OpenElement(31, "option");
				builder.AddAttribute(32, "value", (object)field.FieldId);
				builder.AddContent(33, field.FieldName);
				builder.CloseElement();
				builder.AddMarkupContent(34, "\r\n");
			}
			builder.AddMarkupContent(35, "\t\t\t\t\t");
		}
	}
}
