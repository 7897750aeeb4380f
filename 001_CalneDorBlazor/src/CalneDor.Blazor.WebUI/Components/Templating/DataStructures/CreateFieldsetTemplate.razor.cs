/*
 * Renders a Create New Fieldset form that edits the ManageDataStructureTemplatesViewModel passed
 * in as a parameter. BuildRenderTree wraps an EditForm in a div and hands the form body to
 * RenderFormContent. That body adds data-annotations validation, a purpose dropdown whose options
 * come from RenderPurposeOptions, and Create and Cancel buttons. The dropdown reads and writes
 * ViewModel.FieldsetPurpose, a valid submit calls AcceptFieldsetTemplateAddition, and Cancel calls
 * CancelFieldsetTemplateAddition. ViewModel is dereferenced during rendering, so the parent must
 * set it before the first render.
 */
using System;
using System.Linq.Expressions;
using CalneDor.Core.Design;
using CalneDor.Core.Templating;
using CalneDor.Blazor.WebUI.Components.Shared.ModalDialog;
using CalneDor.Core;
using CalneDor.Blazor.WebUI.Components.Shared;
using CalneDor.UIOrchestration.Design;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Csla;
using Csla.Blazor;
using CalneDor.UIOrchestration.Templating.DataStructures;

namespace CalneDor.Blazor.WebUI.Components.Templating.DataStructures
{
    public class CreateFieldsetTemplate : ComponentBase {
		/// <summary>
		/// Set by the parent; it is also the EditForm model, so DataAnnotationsValidator checks the
		/// annotations declared on the view model.
		/// </summary>
		[Parameter] public ManageDataStructureTemplatesViewModel ViewModel { get; set; }

		/// <summary>
		/// The integer on each builder call is a sequence number that Blazor's diffing uses to
		/// match frames between renders; keep each one fixed to its call and unique within its
		/// fragment when editing.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder) {
			builder.AddMarkupContent(0, "<h3>Create New Fieldset</h3>\r\n\r\n");
			builder.OpenElement(1, "div");
			builder.AddMarkupContent(2, "\r\n\t");
			builder.OpenComponent<EditForm>(3);
			builder.AddAttribute(4, "Model", (object)ViewModel);
			// EditForm invokes this only after the EditContext validates with no errors; an
			// invalid submit never reaches the view model.
			builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ViewModel.AcceptFieldsetTemplateAddition));
			builder.AddAttribute(6, "autocomplete", "off");
			// The lambda ignores the EditContext it is given and returns RenderFormContent as the
			// form body, which reads its state straight from ViewModel instead.
			builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
			builder.CloseComponent();
			builder.AddMarkupContent(49, "\r\n");
			builder.CloseElement();
		}

		private void RenderFormContent(RenderTreeBuilder formBuilder) {
			formBuilder.AddMarkupContent(8, "\r\n\t\t");
			formBuilder.OpenComponent<DataAnnotationsValidator>(9);
			formBuilder.CloseComponent();
			formBuilder.AddMarkupContent(10, "\r\n\t\t");

			formBuilder.OpenElement(11, "div");
			formBuilder.AddMarkupContent(12, "\r\n\t\t\t");
			formBuilder.OpenElement(13, "div");
			formBuilder.AddAttribute(14, "class", "form-field");
			formBuilder.AddMarkupContent(15, "\r\n\t\t\t\t");
			formBuilder.AddMarkupContent(16, "<label for=\"SystemId\" class=\"form-label\">Purpose:</label>\r\n\t\t\t\t");
			formBuilder.OpenElement(17, "div");
			formBuilder.AddAttribute(18, "class", "form-input-container");
			formBuilder.AddMarkupContent(19, "\r\n\t\t\t\t\t");
			formBuilder.OpenComponent<InputSelectNumber<FieldsetBehaviours>>(20);
			formBuilder.AddAttribute(21, "id", "fieldset-purpose");
			formBuilder.AddAttribute(22, "Value", ViewModel.FieldsetPurpose);
			// Together with Value and ValueExpression this gives two-way binding: the chosen
			// option is written back to FieldsetPurpose, and the expression names that property as
			// the field for validation messages.
			formBuilder.AddAttribute(23, "ValueChanged", EventCallback.Factory.Create<FieldsetBehaviours>(this, value => ViewModel.FieldsetPurpose = value));
			formBuilder.AddAttribute(24, "ValueExpression", (Expression<Func<FieldsetBehaviours>>)(() => ViewModel.FieldsetPurpose));
			// The options are fixed in RenderPurposeOptions, so a FieldsetBehaviours member
			// without a matching option there cannot be chosen here.
			formBuilder.AddAttribute(25, "ChildContent", (RenderFragment)RenderPurposeOptions);
			formBuilder.CloseComponent();
			formBuilder.AddMarkupContent(35, "\r\n\t\t\t\t");
			formBuilder.CloseElement();
			formBuilder.AddMarkupContent(36, "\r\n\t\t\t");
			formBuilder.CloseElement();
			formBuilder.AddMarkupContent(37, "\r\n\r\n\t\t");
			formBuilder.CloseElement();
			formBuilder.AddMarkupContent(38, "\r\n\t\t");

			formBuilder.OpenElement(39, "div");
			formBuilder.AddAttribute(40, "class", "action-buttons");
			// The submit input makes EditForm run validation and then, if it passes, raise
			// OnValidSubmit.
			formBuilder.AddMarkupContent(41, "\r\n\t\t\t<input type=\"submit\" class=\"btn btn-primary\" value=\"Create\">\r\n\t\t\t");
			formBuilder.OpenElement(42, "button");
			// type="button" stops Cancel from submitting the form, so it skips validation and
			// OnValidSubmit.
			formBuilder.AddAttribute(43, "type", "button");
			formBuilder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.CancelFieldsetTemplateAddition));
			formBuilder.AddAttribute(45, "class", "btn btn-outline-secondary");
			formBuilder.AddContent(46, "Cancel");
			formBuilder.CloseElement();
			formBuilder.AddMarkupContent(47, "\r\n\t\t");
			formBuilder.CloseElement();
			formBuilder.AddMarkupContent(48, "\r\n\t");
		}

		/// <summary>
		/// Static because it touches no instance state; each option's value is a FieldsetBehaviours
		/// member, matching the select's type argument.
		/// </summary>
		private static void RenderPurposeOptions(RenderTreeBuilder optionsBuilder) {
			optionsBuilder.AddMarkupContent(26, "\r\n\t\t\t\t\t\t");
			optionsBuilder.OpenElement(27, "option");
			optionsBuilder.AddAttribute(28, "value", (object)FieldsetBehaviours.Index);
			optionsBuilder.AddContent(29, "Index");
			optionsBuilder.CloseElement();
			optionsBuilder.AddMarkupContent(30, "\r\n\t\t\t\t\t\t");
			optionsBuilder.OpenElement(31, "option");
			optionsBuilder.AddAttribute(32, "value", (object)FieldsetBehaviours.General);
			optionsBuilder.AddContent(33, "General");
			optionsBuilder.CloseElement();
			optionsBuilder.AddMarkupContent(34, "\r\n\t\t\t\t\t");
		}
	}
}
