/*
 * Renders a hand-built Blazor form for editing the field held in `ViewModel.Field`.
 * `BuildRenderTree` wraps everything in an `EditForm` whose child content is produced by
 * `BuildFormContent`. That form in turn nests the special-behaviour dropdown inside a collapsible
 * panel via `BuildAdditionalProperties` and `BuildSpecialBehaviourOptions`. Each input writes
 * straight back to `ViewModel.Field` through its change callback, and a valid submit hands control
 * to `ViewModel.AcceptFieldEdit`. Two helpers emit the repeated bound-input and validation-message
 * blocks, each claiming a fixed run of sequence numbers starting at the one passed in.
 */
using System;
using System.Linq.Expressions;
using Csla.Blazor;
using CalneDor.Blazor.WebUI.Components.Shared;
using CalneDor.Core;
using CalneDor.UIOrchestration.Design;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace CalneDor.Blazor.WebUI.Components.Design
{
	public class EditField : ComponentBase
	{
		/// <summary>
		/// Pairs each enum value with its display label; array order is the order the options
		/// appear in the dropdown.
		/// </summary>
		private static readonly (SpecialFieldBehaviours Value, string Text)[] SpecialBehaviourOptions =
		{
			(SpecialFieldBehaviours.None, "None"),
			(SpecialFieldBehaviours.AutoIncrement, "Auto Increment"),
			(SpecialFieldBehaviours.Timestamp, "Timestamp"),
			(SpecialFieldBehaviours.Replication, "Replication"),
			(SpecialFieldBehaviours.RowVersion, "RowVersion"),
			(SpecialFieldBehaviours.CreatedByAuditField, "Created By Audit"),
			(SpecialFieldBehaviours.CreatedAtAuditField, "Created At Audit"),
			(SpecialFieldBehaviours.UpdatedByAuditField, "Updated By Audit"),
			(SpecialFieldBehaviours.UpdatedAtAuditField, "Updated At Audit")
		};

		/// <summary>
		/// Must be set before the first render, because `BuildRenderTree` and every binding
		/// dereference `ViewModel.Field` without a null check.
		/// </summary>
		[Parameter] public ManageDataStructuresViewModel ViewModel { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<h3>Edit Field</h3>\r\n\r\n");
			builder.OpenComponent<EditForm>(1);
			builder.AddAttribute(2, "Model", ViewModel.Field);
			// `EditForm` only invokes this after validation passes, so `AcceptFieldEdit` never
			// sees a form with validation errors from this submit.
			builder.AddAttribute(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ViewModel.AcceptFieldEdit));
			builder.AddAttribute(4, "autocomplete", "off");
			// The `EditContext` argument is ignored; every call returns the same
			// `BuildFormContent` method as the fragment, which reads `ViewModel` directly instead.
			RenderFragment<EditContext> formContent = context => BuildFormContent;
			builder.AddAttribute(5, "ChildContent", formContent);
			builder.CloseComponent();
		}

		private void BuildFormContent(RenderTreeBuilder builder)
		{
			// Hooks CSLA's rule checking into the `EditForm`'s `EditContext`, so the validation
			// message components below have results to show.
			builder.OpenComponent<CslaValidator>(6);
			builder.CloseComponent();
			builder.OpenElement(7, "div");

			builder.OpenElement(8, "div");
			builder.AddAttribute(9, "class", "form-field");
			builder.AddMarkupContent(10, "<label for=\"FieldName\" class=\"form-label\">Name:</label>");
			builder.OpenElement(11, "div");
			builder.AddAttribute(12, "class", "form-input-container");
			builder.OpenComponent<InputText>(13);
			builder.AddAttribute(14, "Id", "FieldName");
			// Matches the `WrapperId` given to `AddValidationMessages` below, linking the input to
			// its messages for assistive technology.
			builder.AddAttribute(15, "aria-describedby", "fieldNameMessages");
			builder.AddAttribute(16, "class", "form-input form-input-med");
			builder.AddAttribute(17, "autocomplete", "field-name");
			builder.AddAttribute(18, "Value", ViewModel.Field.FieldName);
			// Passing `this` as receiver makes the component re-render after the setter runs, so
			// the rendered value stays in step with the model.
			builder.AddAttribute(19, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Field.FieldName = value));
			// Input components need this expression to identify which model property they edit,
			// for validation state and message lookup.
			Expression<Func<string>> fieldNameExpression = () => ViewModel.Field.FieldName;
			builder.AddAttribute(20, "ValueExpression", fieldNameExpression);
			builder.CloseComponent();
			builder.CloseElement();
			// Consumes sequence numbers 21 to 24, which is why the next block starts at 30.
			AddValidationMessages(builder, 21, "fieldNameMessages", () => ViewModel.Field.FieldName);
			builder.CloseElement();

			// `DataTypeEditor` receives three separate value, callback and expression triples:
			// type, unlimited-length flag and length. Each one writes back to its own property on
			// `ViewModel.Field`.
			builder.OpenComponent<DataTypeEditor>(30);
			builder.AddAttribute(31, "Id", "DataType");
			builder.AddAttribute(32, "aria-describedby", "dataTypeMessages");
			builder.AddAttribute(33, "Type", ViewModel.Field.DataType);
			builder.AddAttribute(34, "TypeChanged", EventCallback.Factory.Create<DataTypes>(this, value => ViewModel.Field.DataType = value));
			Expression<Func<DataTypes>> dataTypeExpression = () => ViewModel.Field.DataType;
			builder.AddAttribute(35, "TypeExpression", dataTypeExpression);
			builder.AddAttribute(36, "IsUnlimitedLength", ViewModel.Field.IsUnlimitedLength);
			builder.AddAttribute(37, "IsUnlimitedLengthChanged", EventCallback.Factory.Create<bool>(this, value => ViewModel.Field.IsUnlimitedLength = value));
			Expression<Func<bool>> isUnlimitedLengthExpression = () => ViewModel.Field.IsUnlimitedLength;
			builder.AddAttribute(38, "IsUnlimitedLengthExpression", isUnlimitedLengthExpression);
			builder.AddAttribute(39, "Length", ViewModel.Field.DataLength);
			builder.AddAttribute(40, "LengthChanged", EventCallback.Factory.Create<int>(this, value => ViewModel.Field.DataLength = value));
			Expression<Func<int>> dataLengthExpression = () => ViewModel.Field.DataLength;
			builder.AddAttribute(41, "LengthExpression", dataLengthExpression);
			builder.CloseComponent();

			builder.OpenElement(50, "div");
			builder.AddAttribute(51, "class", "form-field");
			builder.AddMarkupContent(52, "<label for=\"IsRequired\" class=\"form-label\">Required:</label>");
			builder.OpenElement(53, "div");
			builder.AddAttribute(54, "class", "form-input-container");
			// The helper uses sequence numbers 55 to 61, so the validation messages that follow
			// start at 62.
			AddBoundInput<InputCheckbox, bool>(builder, 55, "IsRequired", "isRequiredMessages", "form-input form-input-checkbox",
				ViewModel.Field.IsRequired, value => ViewModel.Field.IsRequired = value, () => ViewModel.Field.IsRequired);
			builder.CloseElement();
			AddValidationMessages(builder, 62, "isRequiredMessages", () => ViewModel.Field.IsRequired);
			builder.CloseElement();

			builder.OpenElement(70, "div");
			builder.AddAttribute(71, "class", "form-field");
			builder.AddMarkupContent(72, "<label for=\"DefaultValue\" class=\"form-label\">Default Value:</label>");
			builder.OpenElement(73, "div");
			builder.AddAttribute(74, "class", "form-input-container");
			// The helper uses sequence numbers 75 to 81; validation messages then use 82 to 85.
			AddBoundInput<InputText, string>(builder, 75, "DefaultValue", "defaultValueMessages", "form-input form-input-med",
				ViewModel.Field.DefaultValue, value => ViewModel.Field.DefaultValue = value, () => ViewModel.Field.DefaultValue);
			builder.CloseElement();
			AddValidationMessages(builder, 82, "defaultValueMessages", () => ViewModel.Field.DefaultValue);
			builder.CloseElement();

			builder.OpenComponent<CollapsePanel>(90);
			builder.AddAttribute(91, "Title", "Additional Properties");
			// The panel renders this fragment as its own content, so `BuildAdditionalProperties`
			// numbers its frames from 0 again without clashing with this builder's numbers.
			builder.AddAttribute(92, "ChildContent", new RenderFragment(BuildAdditionalProperties));
			builder.CloseComponent();

			builder.CloseElement();

			builder.OpenElement(100, "div");
			builder.AddAttribute(101, "class", "form-buttons");
			// A plain submit input triggers the `EditForm`'s validation and, if valid,
			// `OnValidSubmit`.
			builder.AddMarkupContent(102, "<input type=\"submit\" class=\"btn btn-primary\" value=\"OK\">");
			builder.OpenElement(103, "button");
			// `type="button"` stops the cancel button from submitting the form, so cancelling
			// skips validation entirely.
			builder.AddAttribute(104, "type", "button");
			builder.AddAttribute(105, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.CancelFieldEdit));
			builder.AddAttribute(106, "class", "btn btn-outline-secondary");
			builder.AddContent(107, "Cancel");
			builder.CloseElement();
			builder.CloseElement();
		}

		private void BuildAdditionalProperties(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "form-field");
			builder.AddMarkupContent(2, "<label for=\"SpecialBehaviours\" class=\"form-label\">Special Behaviours:</label>");
			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "form-input-container");
			builder.OpenComponent<InputSelect<SpecialFieldBehaviours>>(5);
			builder.AddAttribute(6, "id", "SpecialBehaviours");
			builder.AddAttribute(7, "aria-describedby", "specialBehavioursMessages");
			builder.AddAttribute(8, "class", "form-input form-input-med");
			builder.AddAttribute(9, "Value", ViewModel.Field.SpecialBehaviours);
			builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<SpecialFieldBehaviours>(this, value => ViewModel.Field.SpecialBehaviours = value));
			Expression<Func<SpecialFieldBehaviours>> specialBehavioursExpression = () => ViewModel.Field.SpecialBehaviours;
			builder.AddAttribute(11, "ValueExpression", specialBehavioursExpression);
			// The options are supplied as the select's child content, so the dropdown lists
			// exactly the entries of `SpecialBehaviourOptions`.
			builder.AddAttribute(12, "ChildContent", new RenderFragment(BuildSpecialBehaviourOptions));
			builder.CloseComponent();
			builder.CloseElement();
			AddValidationMessages(builder, 13, "specialBehavioursMessages", () => ViewModel.Field.SpecialBehaviours);
			builder.CloseElement();
		}

		private static void BuildSpecialBehaviourOptions(RenderTreeBuilder builder)
		{
			// Every iteration reuses sequence numbers 0 to 2. Because the option list is static,
			// the diff between renders always lines up item by item.
			foreach (var option in SpecialBehaviourOptions)
			{
				builder.OpenElement(0, "option");
				// The enum value itself is the option value that `InputSelect` turns back into a
				// `SpecialFieldBehaviours`, while the text is only the visible label.
				builder.AddAttribute(1, "value", option.Value);
				builder.AddContent(2, option.Text);
				builder.CloseElement();
			}
		}

		/// <summary>
		/// Emits one `TInput` bound to a single model property, using seven consecutive sequence
		/// numbers from `sequence` to `sequence + 6`. Callers must leave that gap free. For
		/// example, a start of 55 uses 55 to 61.
		/// </summary>
		private void AddBoundInput<TInput, TValue>(RenderTreeBuilder builder, int sequence, string id, string describedBy, string cssClass,
			TValue value, Action<TValue> setter, Expression<Func<TValue>> expression) where TInput : IComponent
		{
			builder.OpenComponent<TInput>(sequence);
			builder.AddAttribute(sequence + 1, "Id", id);
			builder.AddAttribute(sequence + 2, "aria-describedby", describedBy);
			builder.AddAttribute(sequence + 3, "class", cssClass);
			builder.AddAttribute(sequence + 4, "Value", value);
			// The generic overload infers `TValue` from `setter`, giving a typed callback that
			// matches the input component's `ValueChanged` parameter.
			builder.AddAttribute(sequence + 5, "ValueChanged", EventCallback.Factory.Create(this, setter));
			builder.AddAttribute(sequence + 6, "ValueExpression", expression);
			builder.CloseComponent();
		}

		/// <summary>
		/// Renders CSLA validation messages for the property named by `forExpression`, inside a
		/// wrapper whose id is `id`, using `sequence` to `sequence + 3`. `TProperty` must match the
		/// property's type so the expression binds.
		/// </summary>
		private static void AddValidationMessages<TProperty>(RenderTreeBuilder builder, int sequence, string id, Expression<Func<TProperty>> forExpression)
		{
			builder.OpenComponent<CslaValidationMessages<TProperty>>(sequence);
			builder.AddAttribute(sequence + 1, "WrapperId", id);
			builder.AddAttribute(sequence + 2, "WrapperClass", "form-validation-messages");
			builder.AddAttribute(sequence + 3, "For", forExpression);
			builder.CloseComponent();
		}
	}
}
