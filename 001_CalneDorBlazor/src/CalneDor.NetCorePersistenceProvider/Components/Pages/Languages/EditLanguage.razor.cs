/*
 * Renders, through hand-written render-tree calls, a form for editing the language held by the
 * ManageLanguagesViewModel passed in as a parameter. BuildRenderTree wraps the model in an
 * EditForm whose valid submit calls the view model's AcceptModelEditAsync, and BuildFormContent
 * fills that form with a CSLA validator, eight text fields built by AddTextField, a grid of the
 * model's data type conversions and Save and Cancel buttons. Every field reads from and writes
 * straight back to ViewModel.Model, so both must be set before the first render.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Csla.Blazor;
using CalneDor.UIOrchestration.Languages;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace CalneDor.Blazor.WebUI.Components.Languages;

public class EditLanguage : ComponentBase
{
	#region Parameters

	/// <summary>
	/// The parent must supply this; it and its Model are dereferenced during rendering with no null
	/// check.
	/// </summary>
	[Parameter] public ManageLanguagesViewModel ViewModel { get; set; }
	#endregion

	protected override async Task OnInitializedAsync()
	{
		await base.OnInitializedAsync();
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0, "<h3>Edit Language</h3>");
		builder.OpenElement(1, "div");
		builder.OpenComponent<EditForm>(2);
		builder.AddAttribute(3, "Model", (object)ViewModel.Model);
		// The EditContext argument is ignored; EditForm invokes this only after validation passes,
		// when the Save submit input is clicked.
		builder.AddAttribute(4, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(ViewModel.AcceptModelEditAsync)));
		builder.AddAttribute(5, "autocomplete", "off");
		// The lambda discards the EditContext and returns BuildFormContent, so the body reaches
		// the model through ViewModel rather than the context.
		builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
		builder.CloseComponent();
		builder.CloseElement();
	}

	private void BuildFormContent(RenderTreeBuilder builder)
	{
		// Connects the model's CSLA rules to the form's EditContext, which is what lets
		// OnValidSubmit depend on those rules.
		builder.OpenComponent<CslaValidator>(0);
		builder.CloseComponent();

		builder.OpenElement(1, "div");

		// Each field gets its current value, an expression naming the property for validation
		// lookup, and a setter that writes user input back to the model.
		AddTextField(builder, 2, "LanguageCode", "Language Code:", ViewModel.Model.LanguageCode,
			() => ViewModel.Model.LanguageCode, value => ViewModel.Model.LanguageCode = value);
		AddTextField(builder, 3, "LanguageName", "Language Name:", ViewModel.Model.LanguageName,
			() => ViewModel.Model.LanguageName, value => ViewModel.Model.LanguageName = value);
		AddTextField(builder, 4, "ParameterSeparator", "Parameter Separator:", ViewModel.Model.ParameterSeparator,
			() => ViewModel.Model.ParameterSeparator, value => ViewModel.Model.ParameterSeparator = value);
		AddTextField(builder, 5, "ObjectToPropertySeparator", "Object To Property Separator:", ViewModel.Model.ObjectToPropertySeparator,
			() => ViewModel.Model.ObjectToPropertySeparator, value => ViewModel.Model.ObjectToPropertySeparator = value);
		AddTextField(builder, 6, "ParameterDefinitionTemplate", "Parameter Definition Template:", ViewModel.Model.ParameterDefinitionTemplate,
			() => ViewModel.Model.ParameterDefinitionTemplate, value => ViewModel.Model.ParameterDefinitionTemplate = value);
		AddTextField(builder, 7, "LogicalANDOperator", "Logical AND Operator:", ViewModel.Model.LogicalANDOperator,
			() => ViewModel.Model.LogicalANDOperator, value => ViewModel.Model.LogicalANDOperator = value);
		AddTextField(builder, 8, "LogicalOROperator", "Logical OR Operator:", ViewModel.Model.LogicalOROperator,
			() => ViewModel.Model.LogicalOROperator, value => ViewModel.Model.LogicalOROperator = value);
		AddTextField(builder, 9, "EqualityOperator", "Equality Operator:", ViewModel.Model.EqualityOperator,
			() => ViewModel.Model.EqualityOperator, value => ViewModel.Model.EqualityOperator = value);

		builder.OpenElement(10, "div");
		builder.AddAttribute(11, "class", "conversions-section");
		builder.AddMarkupContent(12, "<p>Data Types:</p>");
		builder.OpenElement(13, "div");
		builder.AddAttribute(14, "class", "list-grid grid-2col conversions-grid");
		builder.AddMarkupContent(15, "<div class=\"list-grid-header conversions-data-type\">Type</div><div class=\"list-grid-header conversions-buttons\"></div>");
		// Every iteration reuses sequence numbers 16 to 23 and sets no key, so rows are matched by
		// position between renders; three conversions give six cells under the two header cells.
		foreach (var conversion in ViewModel.Model.DataTypeConversions)
		{
			builder.OpenElement(16, "div");
			builder.AddContent(17, conversion.DataTypeName);
			builder.CloseElement();
			builder.OpenElement(18, "div");
			builder.OpenElement(19, "button");
			builder.AddAttribute(20, "type", "button");
			// C# foreach gives each iteration its own conversion variable, so each button edits
			// its own row.
			builder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => ViewModel.BeginEditDataTypeConversion(conversion))));
			builder.AddAttribute(22, "class", "btn btn-outline-primary");
			builder.AddContent(23, "Edit");
			builder.CloseElement();
			builder.CloseElement();
		}
		builder.CloseElement();
		builder.CloseElement();

		// Closes the fields container opened at sequence 1, so the buttons render outside it.
		builder.CloseElement();

		builder.OpenElement(24, "div");
		builder.AddAttribute(25, "class", "form-buttons");
		builder.AddMarkupContent(26, "<input type=\"submit\" class=\"btn btn-primary\" value=\"Save\">");
		builder.OpenElement(27, "button");
		builder.AddAttribute(28, "type", "button");
		// Type "button" keeps Cancel from submitting the form, so CancelModelEdit runs without
		// validation.
		builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ViewModel.CancelModelEdit)));
		builder.AddAttribute(30, "class", "btn btn-outline-secondary");
		builder.AddContent(31, "Cancel");
		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// OpenRegion lets the inner sequence numbers restart at 0 for every call without clashing; the
	/// caller's sequence separates the fields. The id links the label, the input and the messages
	/// wrapper, e.g. "LanguageCode" yields wrapper "LanguageCodeMessages".
	/// </summary>
	private void AddTextField(RenderTreeBuilder builder, int sequence, string id, string label, string value,
		Expression<Func<string>> valueExpression, Action<string> setValue)
	{
		builder.OpenRegion(sequence);
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "form-field");
		builder.AddMarkupContent(2, $"<label for=\"{id}\" class=\"form-label\">{label}</label>");
		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "form-input-container");
		builder.OpenComponent<InputText>(5);
		builder.AddAttribute(6, "Id", id);
		builder.AddAttribute(7, "aria-describedby", id + "Messages");
		builder.AddAttribute(8, "class", "form-input form-input-med");
		builder.AddAttribute(9, "autocomplete", "not-applicable");
		builder.AddAttribute(10, "Value", value);
		builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
		// InputText needs this expression to identify its field in the EditContext for validation
		// state.
		builder.AddAttribute(12, "ValueExpression", (object)valueExpression);
		builder.CloseComponent();
		builder.CloseElement();
		builder.OpenComponent<CslaValidationMessages<string>>(13);
		builder.AddAttribute(14, "WrapperId", id + "Messages");
		builder.AddAttribute(15, "WrapperClass", "form-validation-messages");
		// The same expression is passed, so the messages shown are those for this field only.
		builder.AddAttribute(16, "For", (object)valueExpression);
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseRegion();
	}
}
