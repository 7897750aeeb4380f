/*
 * Shows the requirements step of the design flow. On first load it initialises the injected view
 * model, and once the view model reports itself loaded it shows a form bound to its requirement
 * object. Each edit is written straight into that object, the CSLA validator decides whether a
 * submit is valid, and a valid submit moves on through the view model's Next. The close button is
 * rendered before the load check, so SaveAndCloseAsync can be reached even while the form is
 * hidden.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using CalneDor.Blazor.WebUI.Components.Shared;
using CalneDor.UIOrchestration.Design;
using Csla.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace CalneDor.Blazor.WebUI.Components.Design
{
	/// <summary>
	/// Reached only by navigation and takes no parameters, so all of its state comes from the
	/// injected view model.
	/// </summary>
	[Route("/design/requirements")]
	[Layout(typeof(DesignLayout))]
	public class EditRequirements : ComponentBase
	{
		[Inject]   private EditRequirementsViewModel _vm { get; set; }

		/// <summary>
		/// While InitialiseAsync is pending, Blazor renders once with IsLoaded false, then renders
		/// again when the task completes.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			await base.OnInitializedAsync();
			await _vm.InitialiseAsync();
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<h3>Edit Requirements</h3>\r\n");
			builder.AddMarkupContent(1, "<h5>Use this screen to provide some reference to the specific requirements that this design addresses.</h5>\r\n");

			builder.OpenComponent<CloseButton>(2);
			builder.AddAttribute(3, "OnClickAsync", EventCallback.Factory.Create(this, new Func<Task>(_vm.SaveAndCloseAsync)));
			builder.CloseComponent();
			builder.AddMarkupContent(4, "\r\n\r\n");

			// Keeps the form out until loading finishes, so RequirementEdit is read below only on
			// a loaded view model.
			if (!_vm.IsLoaded)
				return;

			builder.OpenElement(5, "div");
			builder.AddMarkupContent(6, "\r\n\t");
			builder.OpenComponent<EditForm>(7);
			builder.AddAttribute(8, "Model", (object)_vm.RequirementEdit);
			// Called only when the submit passes validation; an invalid submit leaves the form
			// showing its messages.
			builder.AddAttribute(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(_vm.Next)));
			builder.AddAttribute(10, "autocomplete", "off");
			// The EditContext argument is ignored and the fragment always emits BuildFormContent,
			// whose sequence numbers 12 to 41 fill the gap before 42 here, so no number is shared.
			builder.AddAttribute(11, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
			builder.CloseComponent();
			builder.AddMarkupContent(42, "\r\n");
			builder.CloseElement();
			builder.AddMarkupContent(43, "\r\n");
		}

		private void BuildFormContent(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(12, "\r\n\t\t");
			builder.OpenComponent<CslaValidator>(13);
			builder.CloseComponent();
			builder.AddMarkupContent(14, "\r\n\t\t");

			builder.OpenElement(15, "div");
			builder.AddMarkupContent(16, "\r\n\t\t\t");
			builder.OpenElement(17, "div");
			builder.AddAttribute(18, "class", "form-group");
			builder.AddMarkupContent(19, "\r\n\t\t\t\t");
			builder.AddMarkupContent(20, "<div>\r\n\t\t\t\t\t<label for=\"UserStories\">User Story/Use Case References:</label>\r\n\t\t\t\t</div>\r\n\t\t\t\t");

			builder.OpenElement(21, "div");
			builder.AddAttribute(22, "class", "form-input");
			builder.AddMarkupContent(23, "\r\n\t\t\t\t\t");
			builder.OpenComponent<InputTextArea>(24);
			builder.AddAttribute(25, "rows", "10");
			builder.AddAttribute(26, "Id", "UserStories");
			builder.AddAttribute(27, "aria-describedby", "userStoriesMessages");
			builder.AddAttribute(28, "class", "form-control");
			// Value, ValueChanged and ValueExpression together give two-way binding: each change
			// goes into RequirementsDetails, and the expression tells the EditContext which field
			// this input is.
			builder.AddAttribute(29, "Value", _vm.RequirementEdit.RequirementsDetails);
			builder.AddAttribute(30, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _vm.RequirementEdit.RequirementsDetails = value));
			builder.AddAttribute(31, "ValueExpression", (Expression<Func<string>>)(() => _vm.RequirementEdit.RequirementsDetails));
			builder.CloseComponent();
			builder.AddMarkupContent(32, "\r\n\t\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(33, "\r\n\t\t\t\t");

			// Its For expression names the same property as the text area, so it lists only that
			// field's messages; WrapperId matches the text area's aria-describedby.
			builder.OpenComponent<CslaValidationMessages<string>>(34);
			builder.AddAttribute(35, "WrapperId", "userStoriesMessages");
			builder.AddAttribute(36, "WrapperClass", "form-validation-messages");
			builder.AddAttribute(37, "For", (Expression<Func<string>>)(() => _vm.RequirementEdit.RequirementsDetails));
			builder.CloseComponent();
			builder.AddMarkupContent(38, "\r\n\t\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(39, "\r\n\t\t");
			builder.CloseElement();
			builder.AddMarkupContent(40, "\r\n\t\t");

			builder.AddMarkupContent(41, "<div class=\"form-buttons\">\r\n\t\t\t<input type=\"submit\" class=\"btn btn-primary\" value=\"Next\">\r\n\t\t</div>\r\n\t");
		}
	}
}
