/*
 * Renders a form for creating a data structure, built directly with RenderTreeBuilder calls rather
 * than markup. BuildRenderTree places an EditForm over the view model's CreateDataStructureModel
 * and hands it BuildFormContent as child content. That method emits a name text box and a template
 * select, each bound both ways to the model, with validation messages and Create/Cancel buttons.
 * BuildTemplateOptions fills the select from the view model's template list. All three methods
 * dereference ViewModel with the null-forgiving operator, so it must be set before the first
 * render.
 */
using System;
using System.Linq.Expressions;
using CalneDor.UIOrchestration.Design;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace CalneDor.Blazor.WebUI.Components.Design;

[Layout(typeof(DesignLayout))] // Add the Layout
public class CreateDataStructure : ComponentBase
{
	/// <summary>
	/// Declared nullable, but rendering throws a NullReferenceException if it is left unset.
	/// </summary>
	[Parameter]
	public ManageDataStructuresViewModel? ViewModel { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0, "<h3>Create New Data Structure</h3>\r\n\r\n");
		builder.OpenElement(1, "div");
		builder.AddMarkupContent(2, "\r\n\t");

		builder.OpenComponent<EditForm>(3);
		// EditForm builds its EditContext over this model, and DataAnnotationsValidator validates
		// it.
		builder.AddAttribute(4, "Model", ViewModel!.CreateDataStructureModel);
		// The callback runs only after validation passes; an invalid form shows messages instead.
		builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ViewModel.AcceptDataStructureAdditionAsync));
		builder.AddAttribute(6, "autocomplete", "off");
		// The lambda ignores the supplied EditContext and turns the BuildFormContent method group
		// into a RenderFragment.
		builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
		builder.CloseComponent();

		// Sequence numbers are fixed per call site so the renderer can match frames between
		// renders; 72 continues past the 8–71 range used inside the child fragments.
		builder.AddMarkupContent(72, "\r\n");
		builder.CloseElement();
	}

	private void BuildFormContent(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(8, "\r\n\t\t");
		builder.OpenComponent<DataAnnotationsValidator>(9);
		builder.CloseComponent();
		builder.AddMarkupContent(10, "\r\n\t\t");

		builder.OpenElement(11, "div");
		builder.AddMarkupContent(12, "\r\n\t\t\t");

		// Name field
		builder.OpenElement(13, "div");
		builder.AddAttribute(14, "class", "form-field");
		builder.AddMarkupContent(15, "\r\n\t\t\t\t");
		builder.AddMarkupContent(16, "<label for=\"DataStructureName\" class=\"form-label\">Data Structure Name:</label>\r\n\t\t\t\t");
		builder.OpenElement(17, "div");
		builder.AddAttribute(18, "class", "form-input-container");
		builder.AddMarkupContent(19, "\r\n\t\t\t\t\t");
		builder.OpenComponent<InputText>(20);
		builder.AddAttribute(21, "Id", "DataStructureName");
		builder.AddAttribute(22, "aria-describedby", "dataStructureNameMessages");
		builder.AddAttribute(23, "class", "form-input form-input-med");
		builder.AddAttribute(24, "autocomplete", "datastructure-name");
		builder.AddAttribute(25, "Value", ViewModel!.CreateDataStructureModel.DataStructureName);
		// The handler writes the edited text back to the model, which completes the two-way
		// binding started by Value.
		builder.AddAttribute(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value =>
		{
			ViewModel.CreateDataStructureModel.DataStructureName = value;
		}));
		// InputText uses this expression to find the model field for validation and for its valid
		// or invalid CSS state.
		builder.AddAttribute(27, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.CreateDataStructureModel.DataStructureName));
		builder.CloseComponent();
		builder.AddMarkupContent(28, "\r\n\t\t\t\t");
		builder.CloseElement();
		builder.AddMarkupContent(29, "\r\n\t\t\t\t");
		builder.OpenElement(30, "div");
		builder.AddAttribute(31, "id", "dataStructureNameMessages");
		builder.AddMarkupContent(32, "\r\n\t\t\t\t\t");
		builder.OpenComponent<ValidationMessage<string>>(33);
		// The expression must name the same property as the input's ValueExpression, or its errors
		// are not shown here.
		builder.AddAttribute(34, "For", (Expression<Func<string>>)(() => ViewModel.CreateDataStructureModel.DataStructureName));
		builder.CloseComponent();
		builder.AddMarkupContent(35, "\r\n\t\t\t\t");
		builder.CloseElement();
		builder.AddMarkupContent(36, "\r\n\t\t\t");
		builder.CloseElement();
		builder.AddMarkupContent(37, "\r\n\t\t\t");

		// Template field
		builder.OpenElement(38, "div");
		builder.AddAttribute(39, "class", "form-field");
		builder.AddMarkupContent(40, "\r\n\t\t\t\t");
		builder.AddMarkupContent(41, "<label for=\"DataStructureTemplateId\" class=\"form-label\">Template:</label>\r\n\t\t\t\t");
		builder.OpenElement(42, "div");
		builder.AddAttribute(43, "class", "form-input-container");
		builder.AddMarkupContent(44, "\r\n\t\t\t\t\t");
		builder.OpenComponent<InputSelectNumber<int>>(45);
		builder.AddAttribute(46, "autocomplete", "datastructure-template");
		builder.AddAttribute(47, "Value", ViewModel.CreateDataStructureModel.DataStructureTemplateId);
		// The select's value comes back as an int and is stored as the chosen template id.
		builder.AddAttribute(48, "ValueChanged", EventCallback.Factory.Create<int>(this, value =>
		{
			ViewModel.CreateDataStructureModel.DataStructureTemplateId = value;
		}));
		builder.AddAttribute(49, "ValueExpression", (Expression<Func<int>>)(() => ViewModel.CreateDataStructureModel.DataStructureTemplateId));
		// The option elements come from a separate fragment so they can be built in a loop.
		builder.AddAttribute(50, "ChildContent", (RenderFragment)BuildTemplateOptions);
		builder.CloseComponent();
		builder.AddMarkupContent(58, "\r\n\t\t\t\t");
		builder.CloseElement();
		builder.AddMarkupContent(59, "\r\n\t\t\t");
		builder.CloseElement();
		builder.AddMarkupContent(60, "\r\n\r\n\t\t");
		builder.CloseElement();
		builder.AddMarkupContent(61, "\r\n\t\t");

		// Buttons
		builder.OpenElement(62, "div");
		builder.AddAttribute(63, "class", "action-buttons");
		// The submit input sends the form to EditForm, which validates it before calling
		// OnValidSubmit.
		builder.AddMarkupContent(64, "\r\n\t\t\t<input type=\"submit\" class=\"btn btn-primary\" value=\"Create\">\r\n\t\t\t");
		builder.OpenElement(65, "button");
		// type="button" keeps Cancel from submitting the form, so it skips validation and the
		// save.
		builder.AddAttribute(66, "type", "button");
		builder.AddAttribute(67, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.CancelDataStructureEdit));
		builder.AddAttribute(68, "class", "btn btn-outline-secondary");
		builder.AddContent(69, "Cancel");
		builder.CloseElement();
		builder.AddMarkupContent(70, "\r\n\t\t");
		builder.CloseElement();
		builder.AddMarkupContent(71, "\r\n\t");
	}

	private void BuildTemplateOptions(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(51, "\r\n");
		// An empty list renders a select with no options. Each pass reuses sequence numbers 52–56,
		// which is the expected pattern for frames emitted inside a loop.
		foreach (var template in ViewModel!.DataStructureTemplateList)
		{
			builder.AddMarkupContent(52, "\t\t\t\t\t\t\t");
			builder.OpenElement(53, "option");
			// The option value is the template id, so the selected option maps straight to
			// DataStructureTemplateId.
			builder.AddAttribute(54, "value", template.DataStructureTemplateId);
			builder.AddContent(55, template.DataStructureTemplateName);
			builder.CloseElement();
			builder.AddMarkupContent(56, "\r\n");
		}
		builder.AddMarkupContent(57, "\t\t\t\t\t");
	}
}
