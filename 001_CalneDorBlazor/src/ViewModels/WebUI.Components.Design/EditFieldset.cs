/*
 * Renders an edit form for the view model's current fieldset: an editable name with CSLA
 * validation messages, a read-only purpose, a grid of member rows with move-up, move-down, edit
 * and delete buttons, and Add Field, Save and Cancel buttons. BuildRenderTree opens an EditForm
 * bound to ViewModel.Fieldset and passes BuildFormContent as its child content, so every input and
 * validator sits under the form's EditContext. Each button forwards to a ViewModel method, and a
 * valid submit calls AcceptFieldsetEdit. The component holds no state of its own, so each render
 * reads the fieldset and its members from ViewModel again.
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
	public class EditFieldset : ComponentBase
	{
		/// <summary>
		/// Must be set before the first render, because BuildRenderTree reads ViewModel.Fieldset at
		/// once and a null view model or fieldset throws.
		/// </summary>
		[Parameter]
		public ManageDataStructuresViewModel ViewModel { get; set; }

		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
		}

		/// <summary>
		/// Sequence numbers are tied to code positions and run on into BuildFormContent (8 to 108),
		/// which is why the closing markup here takes 109. Blazor's diffing matches frames by these
		/// numbers, so each number should stay with one place in the code.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<h3>Edit Fieldset</h3>\r\n\r\n");
			builder.OpenElement(1, "div");
			builder.AddMarkupContent(2, "\r\n\t");
			builder.OpenComponent<EditForm>(3);
			builder.AddAttribute(4, "Model", (object)ViewModel.Fieldset);
			// OnValidSubmit fires only when the form's validation passes, so AcceptFieldsetEdit is
			// not reached while CSLA rules fail.
			builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(ViewModel.AcceptFieldsetEdit)));
			builder.AddAttribute(6, "autocomplete", "off");
			// The lambda ignores the EditContext and returns BuildFormContent as the fragment.
			// EditForm renders it inside its form and cascades the EditContext that the validator
			// and messages need.
			builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
			builder.CloseComponent();
			builder.AddMarkupContent(109, "\r\n");
			builder.CloseElement();
		}

		private void BuildFormContent(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(8, "\r\n\t\t");
			// Connects CSLA business rules to the cascaded EditContext, so the field messages and
			// the valid-submit check follow the fieldset's rules.
			builder.OpenComponent<CslaValidator>(9);
			builder.CloseComponent();
			builder.AddMarkupContent(10, "\r\n\t\t");

			builder.OpenElement(11, "div");
			builder.AddMarkupContent(12, "\r\n\t\t\t");
			builder.OpenElement(13, "div");
			builder.AddAttribute(14, "class", "form-field");
			builder.AddMarkupContent(15, "\r\n\t\t\t\t");
			builder.AddMarkupContent(16, "<label for=\"FieldsetName\" class=\"form-label\">Fieldset Name:</label>\r\n\t\t\t\t");
			builder.OpenElement(17, "div");
			builder.AddAttribute(18, "class", "form-input-container");
			builder.AddMarkupContent(19, "\r\n\t\t\t\t\t");
			builder.OpenComponent<InputText>(20);
			builder.AddAttribute(21, "Id", "FieldsetName");
			builder.AddAttribute(22, "aria-describedby", "FieldsetNameMessages");
			builder.AddAttribute(23, "class", "form-input form-input-med");
			builder.AddAttribute(24, "autocomplete", "not-applicable");
			// Value, ValueChanged and ValueExpression make a two-way binding: typing writes into
			// ViewModel.Fieldset.FieldsetName, and the expression tells the EditContext which
			// field the messages belong to.
			builder.AddAttribute(25, "Value", ViewModel.Fieldset.FieldsetName);
			builder.AddAttribute(26, "ValueChanged", EventCallback.Factory.Create<string>(this, (Action<string>)(value => ViewModel.Fieldset.FieldsetName = value)));
			builder.AddAttribute(27, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.Fieldset.FieldsetName));
			builder.CloseComponent();
			builder.AddMarkupContent(28, "\r\n\t\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(29, "\r\n\t\t\t\t");
			// WrapperId matches the input's aria-describedby, which links the messages to the
			// input. For names the same property as ValueExpression so that the messages line up
			// with it.
			builder.OpenComponent<CslaValidationMessages<string>>(30);
			builder.AddAttribute(31, "WrapperId", "FieldsetNameMessages");
			builder.AddAttribute(32, "WrapperClass", "form-validation-messages");
			builder.AddAttribute(33, "For", (Expression<Func<string>>)(() => ViewModel.Fieldset.FieldsetName));
			builder.CloseComponent();
			builder.AddMarkupContent(34, "\r\n\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(35, "\r\n\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(36, "\r\n\t\t");

			builder.OpenElement(37, "div");
			builder.AddMarkupContent(38, "\r\n\t\t\t");
			builder.OpenElement(39, "div");
			builder.AddAttribute(40, "class", "form-field");
			builder.AddMarkupContent(41, "\r\n\t\t\t\t");
			builder.AddMarkupContent(42, "<label for=\"FieldsetPurpose\" class=\"form-label\">Purpose:</label>\r\n\t\t\t\t");
			// Purpose is shown as encoded text rather than as an input, so this form can't change
			// it.
			builder.AddContent(43, ViewModel.Fieldset.Purpose);
			builder.AddMarkupContent(44, "\r\n\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(45, "\r\n\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(46, "\r\n\r\n\t\t");

			builder.OpenElement(47, "div");
			builder.AddAttribute(48, "class", "fieldset-members-section");
			builder.AddMarkupContent(49, "\r\n\t\t\t");
			builder.AddMarkupContent(50, "<p>Fields:</p>\r\n\t\t\t");
			builder.OpenElement(51, "div");
			builder.AddAttribute(52, "class", "list-grid fieldsetmembers-grid");
			builder.AddMarkupContent(53, "\r\n\t\t\t\t");
			builder.AddMarkupContent(54, "<div class=\"list-grid-header fieldsetmembers-field-name\">Name</div>\r\n\t\t\t\t<div class=\"list-grid-header fieldsetmembers-field-buttons\"></div>\r\n");

			// Renders one grid row per member, in collection order, and only the header cells when
			// there are no members. Rows are matched by position on re-render, because no key is
			// set.
			foreach (var member in ViewModel.Fieldset.FieldsetMembers)
			{
				builder.AddMarkupContent(55, "\t\t\t\t\t");
				builder.OpenElement(56, "div");
				builder.AddContent(57, member.FieldName);
				builder.CloseElement();
				builder.AddMarkupContent(58, "\r\n\t\t\t\t\t");
				builder.OpenElement(59, "div");
				builder.AddMarkupContent(60, "\r\n\t\t\t\t\t\t");

				builder.OpenElement(61, "button");
				builder.AddAttribute(62, "type", "button");
				// Each foreach pass has its own member variable, so each row's buttons act on that
				// row's member. All row buttons are type button, so none of them submits the form.
				builder.AddAttribute(63, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.MoveFieldsetMemberUp(member)));
				builder.AddAttribute(64, "class", "btn btn-outline-secondary");
				builder.AddMarkupContent(65, "<span class=\"oi oi-arrow-thick-top\"></span>");
				builder.CloseElement();
				builder.AddMarkupContent(66, "\r\n\t\t\t\t\t\t");

				builder.OpenElement(67, "button");
				builder.AddAttribute(68, "type", "button");
				builder.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.MoveFieldsetMemberDown(member)));
				builder.AddAttribute(70, "class", "btn btn-outline-secondary");
				builder.AddMarkupContent(71, "<span class=\"oi oi-arrow-thick-bottom\"></span>");
				builder.CloseElement();
				builder.AddMarkupContent(72, "\r\n\t\t\t\t\t\t");

				builder.OpenElement(73, "button");
				builder.AddAttribute(74, "type", "button");
				builder.AddAttribute(75, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.EditFieldsetMember(member)));
				builder.AddAttribute(76, "class", "btn btn-outline-primary");
				builder.AddContent(77, "Edit");
				builder.CloseElement();
				builder.AddMarkupContent(78, "\r\n\t\t\t\t\t\t");

				builder.OpenElement(79, "button");
				builder.AddAttribute(80, "type", "button");
				builder.AddAttribute(81, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.DeleteFieldsetMember(member)));
				builder.AddAttribute(82, "class", "btn btn-outline-secondary");
				builder.AddContent(83, "Delete");
				builder.CloseElement();
				builder.AddMarkupContent(84, "\r\n\t\t\t\t\t");
				builder.CloseElement();
				builder.AddMarkupContent(85, "\r\n");
			}

			builder.AddMarkupContent(86, "\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(87, "\r\n\t\t\t");
			builder.OpenElement(88, "div");
			builder.AddAttribute(89, "class", "action-buttons");
			builder.AddMarkupContent(90, "\r\n\t\t\t\t");
			builder.OpenElement(91, "button");
			builder.AddAttribute(92, "type", "button");
			// Any member added by the view model shows up on the next render through the loop
			// above.
			builder.AddAttribute(93, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ViewModel.AddFieldsetMember)));
			builder.AddAttribute(94, "class", "btn btn-outline-secondary");
			builder.AddContent(95, "Add Field");
			builder.CloseElement();
			builder.AddMarkupContent(96, "\r\n\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(97, "\r\n\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(98, "\r\n\r\n\t\t");

			builder.OpenElement(99, "div");
			builder.AddAttribute(100, "class", "form-buttons");
			// This submit input is what submits the form, which runs validation and then
			// OnValidSubmit.
			builder.AddMarkupContent(101, "\r\n\t\t\t<input type=\"submit\" class=\"btn btn-primary\" value=\"Save\">\r\n\t\t\t");
			builder.OpenElement(102, "button");
			builder.AddAttribute(103, "type", "button");
			// Cancel is a plain button, so leaving the edit skips validation.
			builder.AddAttribute(104, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ViewModel.CancelFieldsetEdit)));
			builder.AddAttribute(105, "class", "btn btn-outline-secondary");
			builder.AddContent(106, "Cancel");
			builder.CloseElement();
			builder.AddMarkupContent(107, "\r\n\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(108, "\r\n\t");
		}
	}
}
