/*
 * Renders the edit screen for a data structure template by hand-building a Blazor render tree
 * around a view model that is passed in as a parameter. The form binds to ViewModel.Model, so
 * every input writes straight into that model, and submit, cancel and each row button call back
 * into the view model. The view model decides whether to save, whether to report a validation
 * failure, and how to reorder, add, edit or delete field and fieldset templates. Because each
 * callback is created with this component as its receiver, the component re-renders after the
 * call, so the grids reflect the model's new state.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Csla.Blazor;
using CalneDor.Blazor.WebUI.Components.Shared.Tabs;
using CalneDor.Core.Templating.DataStructures;
using CalneDor.UIOrchestration.Templating.DataStructures;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace CalneDor.Blazor.WebUI.Components.Templating.DataStructures
{
	public class EditDataStructureTemplate : ComponentBase
	{
		/// <summary>
		/// Must be set, with a non-null Model, before the first render, because BuildRenderTree and
		/// every tab dereference ViewModel.Model without checks.
		/// </summary>
		[Parameter]
		public ManageDataStructureTemplatesViewModel ViewModel { get; set; }

		/// <summary>
		/// Only defers to the base implementation, so no loading happens here and all data comes
		/// from the ViewModel parameter.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
		}

		/// <summary>
		/// Sequence numbers are fixed per source position, not per run, so Blazor's diffing can
		/// match frames between renders, and they must keep increasing within each method.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<h3>Edit Data Structure Template</h3>\n");
			builder.OpenElement(1, "div");
			builder.OpenComponent<EditForm>(2);
			builder.AddAttribute(3, "Model", ViewModel.Model);
			// The Save submit button makes EditForm validate the model, then call either this
			// handler or the OnInvalidSubmit handler below, never both.
			builder.AddAttribute(4, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(ViewModel.AcceptModelEditAsync)));
			builder.AddAttribute(5, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(ViewModel.ModelValidationFailure)));
			builder.AddAttribute(6, "autocomplete", "off");
			// The form's EditContext is ignored here, and the method group converts to a
			// RenderFragment, so RenderFormContent renders as the form body with its sequence
			// numbers starting again at 0.
			builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
			builder.CloseComponent();
			builder.CloseElement();
		}

		/// <summary>
		/// Sits inside the EditForm so that the form's cascaded EditContext reaches CslaValidator
		/// and the CslaValidationMessages components, which report CSLA rule results per property.
		/// </summary>
		private void RenderFormContent(RenderTreeBuilder builder)
		{
			builder.OpenComponent<CslaValidator>(0);
			builder.CloseComponent();

			builder.OpenElement(1, "div");

			// Template name
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "form-field");
			builder.AddMarkupContent(4, "<label for=\"DataStructureTemplateName\" class=\"form-label\">Template Name:</label>\n");
			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "form-input-container");
			// Value, ValueChanged and ValueExpression together form two-way binding: ValueChanged
			// writes the edited text into the model, and ValueExpression names the field for
			// validation. InputText throws if ValueExpression is missing.
			builder.OpenComponent<InputText>(7);
			builder.AddAttribute(8, "Id", "DataStructureTemplateName");
			// This id must equal the WrapperId of the messages block below, so assistive
			// technology reads the validation text for this input.
			builder.AddAttribute(9, "aria-describedby", "DataStructureTemplateNameMessages");
			builder.AddAttribute(10, "class", "form-input form-input-med");
			builder.AddAttribute(11, "autocomplete", "not-applicable");
			builder.AddAttribute(12, "Value", ViewModel.Model.DataStructureTemplateName);
			builder.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => ViewModel.Model.DataStructureTemplateName = value)));
			builder.AddAttribute(14, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.Model.DataStructureTemplateName));
			builder.CloseComponent();
			builder.CloseElement();
			builder.OpenComponent<CslaValidationMessages<string>>(15);
			builder.AddAttribute(16, "WrapperId", "DataStructureTemplateNameMessages");
			builder.AddAttribute(17, "WrapperClass", "form-validation-messages");
			// The For expression must point at the same property as ValueExpression, or messages
			// for this field would not show here.
			builder.AddAttribute(18, "For", (Expression<Func<string>>)(() => ViewModel.Model.DataStructureTemplateName));
			builder.CloseComponent();
			builder.CloseElement();

			// Contains PII
			builder.OpenElement(19, "div");
			builder.AddAttribute(20, "class", "form-field");
			builder.AddMarkupContent(21, "<label for=\"ContainsPII\" class=\"form-label\">Contains PII:</label>\n");
			builder.OpenElement(22, "div");
			builder.AddAttribute(23, "class", "form-input-container");
			// Binds the same way as the name input but with bool, so the generic arguments of
			// CslaValidationMessages and the expressions must also be bool.
			builder.OpenComponent<InputCheckbox>(24);
			builder.AddAttribute(25, "Id", "ContainsPII");
			builder.AddAttribute(26, "aria-describedby", "ContainsPIIMessages");
			builder.AddAttribute(27, "class", "form-input form-input-checkbox");
			builder.AddAttribute(28, "Value", ViewModel.Model.ContainsPII);
			builder.AddAttribute(29, "ValueChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(value => ViewModel.Model.ContainsPII = value)));
			builder.AddAttribute(30, "ValueExpression", (Expression<Func<bool>>)(() => ViewModel.Model.ContainsPII));
			builder.CloseComponent();
			builder.CloseElement();
			builder.OpenComponent<CslaValidationMessages<bool>>(31);
			builder.AddAttribute(32, "WrapperId", "ContainsPIIMessages");
			builder.AddAttribute(33, "WrapperClass", "form-validation-messages");
			builder.AddAttribute(34, "For", (Expression<Func<bool>>)(() => ViewModel.Model.ContainsPII));
			builder.CloseComponent();
			builder.CloseElement();

			// Include audit fields
			builder.OpenElement(35, "div");
			builder.AddAttribute(36, "class", "form-field");
			builder.AddMarkupContent(37, "<label for=\"IncludeAuditFields\" class=\"form-label\">Include Audit Fields:</label>\n");
			builder.OpenElement(38, "div");
			builder.AddAttribute(39, "class", "form-input-container");
			// Same pattern as the PII checkbox. Only the ids, the property and the sequence
			// numbers differ, and the sequence numbers continue upward from 35.
			builder.OpenComponent<InputCheckbox>(40);
			builder.AddAttribute(41, "Id", "IncludeAuditFields");
			builder.AddAttribute(42, "aria-describedby", "IncludeAuditFieldsMessages");
			builder.AddAttribute(43, "class", "form-input form-input-checkbox");
			builder.AddAttribute(44, "Value", ViewModel.Model.IncludeAuditFields);
			builder.AddAttribute(45, "ValueChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(value => ViewModel.Model.IncludeAuditFields = value)));
			builder.AddAttribute(46, "ValueExpression", (Expression<Func<bool>>)(() => ViewModel.Model.IncludeAuditFields));
			builder.CloseComponent();
			builder.CloseElement();
			builder.OpenComponent<CslaValidationMessages<bool>>(47);
			builder.AddAttribute(48, "WrapperId", "IncludeAuditFieldsMessages");
			builder.AddAttribute(49, "WrapperClass", "form-validation-messages");
			builder.AddAttribute(50, "For", (Expression<Func<bool>>)(() => ViewModel.Model.IncludeAuditFields));
			builder.CloseComponent();
			builder.CloseElement();

			builder.CloseElement();

			// The tab contents render inside each Tab component's own render tree, which is why
			// tabsBuilder and both tab methods can restart sequence numbers at 0.
			builder.OpenComponent<Tabset>(51);
			builder.AddAttribute(52, "ChildContent", (RenderFragment)(tabsBuilder =>
			{
				tabsBuilder.OpenComponent<Tab>(0);
				tabsBuilder.AddAttribute(1, "Title", "Fields");
				tabsBuilder.AddAttribute(2, "ChildContent", (RenderFragment)RenderFieldsTab);
				tabsBuilder.CloseComponent();

				tabsBuilder.OpenComponent<Tab>(3);
				tabsBuilder.AddAttribute(4, "Title", "Fieldsets");
				tabsBuilder.AddAttribute(5, "ChildContent", (RenderFragment)RenderFieldsetsTab);
				tabsBuilder.CloseComponent();
			}));
			builder.CloseComponent();

			builder.OpenElement(53, "div");
			builder.AddAttribute(54, "class", "form-buttons");
			// Only this input submits the form, so only Save triggers validation.
			builder.AddMarkupContent(55, "<input type=\"submit\" class=\"btn btn-primary\" value=\"Save\">\n");
			// type="button" keeps Cancel from submitting the form, so CancelModelEdit runs without
			// any validation.
			builder.OpenElement(56, "button");
			builder.AddAttribute(57, "type", "button");
			builder.AddAttribute(58, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ViewModel.CancelModelEdit)));
			builder.AddAttribute(59, "class", "btn btn-outline-secondary");
			builder.AddContent(60, "Cancel");
			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// The header emits four cells, and every field row below emits exactly four divs, so rows
		/// stay aligned with the Name, Type, Size and buttons columns. Adding a column means
		/// changing both places.
		/// </summary>
		private void RenderFieldsTab(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "fields-section");
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "list-grid fields-grid");
			builder.AddMarkupContent(4,
				"<div class=\"list-grid-header fields-field-name\">Name</div>\n" +
				"<div class=\"list-grid-header fields-field-type\">Type</div>\n" +
				"<div class=\"list-grid-header fields-field-size\">Size</div>\n" +
				"<div class=\"list-grid-header fields-field-buttons\"></div>\n");
			// The loop reuses sequence numbers 5 to 34 on every pass, as compiled Razor loops do.
			// Rows carry no key, so diffing matches them by position.
			foreach (FieldTemplateEdit field in ViewModel.Model.FieldTemplates)
			{
				// Each value is written with AddContent, so it is rendered as text, not as markup.
				builder.OpenElement(5, "div");
				builder.AddContent(6, field.FieldNamingTemplate);
				builder.CloseElement();
				builder.OpenElement(7, "div");
				builder.AddContent(8, field.DataType);
				builder.CloseElement();
				builder.OpenElement(9, "div");
				builder.AddContent(10, field.DataLengthDisplayString);
				builder.CloseElement();
				builder.OpenElement(11, "div");
				builder.OpenElement(12, "button");
				builder.AddAttribute(13, "type", "button");
				// Each lambda captures the loop variable of its own pass, so the third row's
				// buttons act on the third FieldTemplateEdit. The move and delete buttons always
				// show, and any limits at the list ends are left to the view model.
				builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => ViewModel.MoveFieldTemplateUp(field))));
				builder.AddAttribute(15, "class", "btn btn-outline-secondary");
				builder.AddMarkupContent(16, "<span class=\"oi oi-arrow-thick-top\"></span>");
				builder.CloseElement();
				// These newline markup frames keep whitespace between the inline buttons, as
				// written markup would.
				builder.AddMarkupContent(17, "\n");
				builder.OpenElement(18, "button");
				builder.AddAttribute(19, "type", "button");
				builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => ViewModel.MoveFieldTemplateDown(field))));
				builder.AddAttribute(21, "class", "btn btn-outline-secondary");
				builder.AddMarkupContent(22, "<span class=\"oi oi-arrow-thick-bottom\"></span>");
				builder.CloseElement();
				builder.AddMarkupContent(23, "\n");
				builder.OpenElement(24, "button");
				builder.AddAttribute(25, "type", "button");
				builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => ViewModel.EditFieldTemplate(field))));
				builder.AddAttribute(27, "class", "btn btn-outline-primary");
				builder.AddContent(28, "Edit");
				builder.CloseElement();
				builder.AddMarkupContent(29, "\n");
				builder.OpenElement(30, "button");
				builder.AddAttribute(31, "type", "button");
				builder.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => ViewModel.DeleteFieldTemplate(field))));
				builder.AddAttribute(33, "class", "btn btn-outline-secondary");
				builder.AddContent(34, "Delete");
				builder.CloseElement();
				builder.CloseElement();
			}
			builder.CloseElement();
			builder.OpenElement(35, "div");
			builder.AddAttribute(36, "class", "action-buttons");
			builder.OpenElement(37, "button");
			builder.AddAttribute(38, "type", "button");
			// Adding only calls into the view model; the new row appears when the receiver
			// re-renders after the callback.
			builder.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ViewModel.AddFieldTemplate)));
			builder.AddAttribute(40, "class", "btn btn-outline-secondary");
			builder.AddContent(41, "Add Field");
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Built like the fields tab but with two columns, so each fieldset row emits a name div
		/// and a buttons div to match the two header cells.
		/// </summary>
		private void RenderFieldsetsTab(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "fieldsets-section");
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "list-grid fieldsets-grid");
			builder.AddMarkupContent(4,
				"<div class=\"list-grid-header fieldsets-fieldset-name\">Name</div>\n" +
				"<div class=\"list-grid-header fieldsets-fieldset-buttons\"></div>\n");
			foreach (FieldsetTemplateEdit fieldset in ViewModel.Model.FieldsetTemplates)
			{
				builder.OpenElement(5, "div");
				builder.AddContent(6, fieldset.FieldsetNamingTemplate);
				builder.CloseElement();
				builder.OpenElement(7, "div");
				builder.OpenElement(8, "button");
				builder.AddAttribute(9, "type", "button");
				// Edit is offered for every fieldset, while Delete depends on the flag below.
				builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => ViewModel.EditFieldsetTemplate(fieldset))));
				builder.AddAttribute(11, "class", "btn btn-outline-primary");
				builder.AddContent(12, "Edit");
				builder.CloseElement();
				// When IsDeletable is false, sequence numbers 13 to 18 are simply not emitted, and
				// the diff removes or adds the button as the flag changes.
				if (fieldset.IsDeletable)
				{
					builder.AddMarkupContent(13, "\n");
					builder.OpenElement(14, "button");
					builder.AddAttribute(15, "type", "button");
					builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => ViewModel.DeleteFieldsetTemplate(fieldset))));
					builder.AddAttribute(17, "class", "btn btn-outline-secondary");
					builder.AddContent(18, "Delete");
					builder.CloseElement();
				}
				builder.CloseElement();
			}
			builder.CloseElement();
			builder.OpenElement(19, "div");
			builder.AddAttribute(20, "class", "action-buttons");
			builder.OpenElement(21, "button");
			builder.AddAttribute(22, "type", "button");
			// The same add pattern as the fields tab, targeting the fieldset list.
			builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ViewModel.AddFieldsetTemplate)));
			builder.AddAttribute(24, "class", "btn btn-outline-secondary");
			builder.AddContent(25, "Add Fieldset");
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
