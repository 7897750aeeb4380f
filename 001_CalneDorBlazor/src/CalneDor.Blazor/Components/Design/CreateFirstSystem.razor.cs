/*
 * Renders the form shown when no systems exist yet, asking for a system name and a coding standard
 * so that a first system can be created before any design. It uses the same CreateDesignViewModel
 * type as the design form, but it binds to SystemModel instead of Model and validates with CSLA
 * rules rather than data annotations. A valid submit calls CreateFirstSystemAsync, and Cancel
 * calls CancelCreateFirstSystemAsync. Each field's input is linked to its message wrapper through
 * matching ids. No initialisation happens here, so the view model must already hold SystemModel
 * when this component first renders.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Csla.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using CalneDor.Blazor.WebUI.Components.Systems;
using CalneDor.UIOrchestration.Design;

namespace CalneDor.Blazor.WebUI.Components.Design
{
	public class CreateFirstSystem : ComponentBase
    {
	    #region Parameters
	    /// <summary>
	    /// Supplied by the parent; the form model and every handler come from it.
	    /// </summary>
	    [Parameter]
	    public CreateDesignViewModel ViewModel { get; set; }
		#endregion

	    /// <summary>
	    /// Only defers to the base and does not call ViewModel.InitialiseAsync, so BuildRenderTree
	    /// reads SystemModel as it stands when the parameter arrives.
	    /// </summary>
	    protected override async Task OnInitializedAsync()
	    {
	        await base.OnInitializedAsync();
	    }

	    protected override void BuildRenderTree(RenderTreeBuilder builder)
	    {
	        builder.AddMarkupContent(0, "<h3>Create a System</h3>\r\n");
	        builder.AddMarkupContent(1, "<h5>You currently have no systems. A design must be part of a system. Use this screen to create a system now.</h5>\r\n");
	        builder.OpenElement(2, "div");
	        builder.AddMarkupContent(3, "\r\n\t");
	        builder.OpenComponent<EditForm>(4);
	        // The form edits and validates SystemModel, not ViewModel.Model, so errors on the
	        // design's own fields never show here.
	        builder.AddAttribute(5, "Model", (object)ViewModel.SystemModel);
	        builder.AddAttribute(6, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ViewModel.CreateFirstSystemAsync));
	        builder.AddAttribute(7, "autocomplete", "off");
	        // Sequence numbers 9-70 in RenderFormContent sit between the 0-8 and 71 used in this
	        // method, so no two call sites share one.
	        builder.AddAttribute(8, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
	        builder.CloseComponent();
	        builder.AddMarkupContent(71, "\r\n");
	        builder.CloseElement();
	    }

	    private void RenderFormContent(RenderTreeBuilder builder)
	    {
	        builder.AddMarkupContent(9, "\r\n\t\t");
	        // Connects the EditContext to the CSLA business rules of SystemModel, so OnValidSubmit
	        // fires only when those rules pass.
	        builder.OpenComponent<CslaValidator>(10);
	        builder.CloseComponent();
	        builder.AddMarkupContent(11, "\r\n\t\t");
	        builder.OpenElement(12, "div");
	        builder.AddMarkupContent(13, "\r\n\t\t\t");

	        // System name field
	        builder.OpenElement(14, "div");
	        builder.AddAttribute(15, "class", "form-field");
	        builder.AddMarkupContent(16, "\r\n\t\t\t\t");
	        builder.AddMarkupContent(17, "<label for=\"SystemName\" class=\"form-label\">System Name:</label>\r\n\t\t\t\t");
	        builder.OpenElement(18, "div");
	        builder.AddAttribute(19, "class", "form-input-container");
	        builder.AddMarkupContent(20, "\r\n\t\t\t\t\t");
	        builder.OpenComponent<InputText>(21);
	        builder.AddAttribute(22, "Id", "SystemName");
	        // Matches the WrapperId given to the message component below, so assistive technology
	        // associates the errors with this field.
	        builder.AddAttribute(23, "aria-describedby", "SystemNameMessages");
	        builder.AddAttribute(24, "class", "form-input form-input-med");
	        builder.AddAttribute(25, "autocomplete", "not-applicable");
	        builder.AddAttribute(26, "Value", ViewModel.SystemModel.SystemName);
	        // Assigns the typed text back to SystemModel; with Value and ValueExpression this is a
	        // two-way binding.
	        builder.AddAttribute(27, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.SystemModel.SystemName = value));
	        builder.AddAttribute(28, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.SystemModel.SystemName));
	        builder.CloseComponent();
	        builder.AddMarkupContent(29, "\r\n\t\t\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(30, "\r\n\t\t\t\t");
	        // Sits outside the input container but inside the field div. It wraps the messages in
	        // an element whose id is the one the input references.
	        builder.OpenComponent<CslaValidationMessages<string>>(31);
	        builder.AddAttribute(32, "WrapperId", "SystemNameMessages");
	        builder.AddAttribute(33, "WrapperClass", "form-validation-messages");
	        builder.AddAttribute(34, "For", (Expression<Func<string>>)(() => ViewModel.SystemModel.SystemName));
	        builder.CloseComponent();
	        builder.AddMarkupContent(35, "\r\n\t\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(36, "\r\n\t\t\t");

	        // Coding standard field
	        builder.OpenElement(37, "div");
	        builder.AddAttribute(38, "class", "form-field");
	        builder.AddMarkupContent(39, "\r\n\t\t\t\t");
	        builder.AddMarkupContent(40, "<label for=\"CodingStandardId\" class=\"form-label\">Coding Standard:</label>\r\n\t\t\t\t");
	        builder.OpenElement(41, "div");
	        builder.AddAttribute(42, "class", "form-input-container");
	        builder.AddMarkupContent(43, "\r\n\t\t\t\t\t");
	        builder.OpenComponent<CodingStandardSelector>(44);
	        builder.AddAttribute(45, "Id", "CodingStandardId");
	        builder.AddAttribute(46, "aria-describedby", "CodingStandardIdMessages");
	        builder.AddAttribute(47, "class", "form-input form-input-med");
	        builder.AddAttribute(48, "autocomplete", "not-applicable");
	        builder.AddAttribute(49, "Value", (object)ViewModel.SystemModel.CodingStandardId);
	        // The selector reports an int id, which is written straight into CodingStandardId.
	        builder.AddAttribute(50, "ValueChanged", EventCallback.Factory.Create<int>(this, value => ViewModel.SystemModel.CodingStandardId = value));
	        builder.AddAttribute(51, "ValueExpression", (Expression<Func<int>>)(() => ViewModel.SystemModel.CodingStandardId));
	        builder.CloseComponent();
	        builder.AddMarkupContent(52, "\r\n\t\t\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(53, "\r\n\t\t\t\t");
	        builder.OpenComponent<CslaValidationMessages<int>>(54);
	        builder.AddAttribute(55, "WrapperId", "CodingStandardIdMessages");
	        builder.AddAttribute(56, "WrapperClass", "form-validation-messages");
	        // Uses the same expression as the selector's ValueExpression, which is how these
	        // messages pick up the broken rules for CodingStandardId.
	        builder.AddAttribute(57, "For", (Expression<Func<int>>)(() => ViewModel.SystemModel.CodingStandardId));
	        builder.CloseComponent();
	        builder.AddMarkupContent(58, "\r\n\t\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(59, "\r\n\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(60, "\r\n\t\t");

	        // Form buttons
	        builder.OpenElement(61, "div");
	        builder.AddAttribute(62, "class", "form-buttons");
	        // The Save button submits the form; this runs CSLA validation and, when the rules
	        // pass, CreateFirstSystemAsync.
	        builder.AddMarkupContent(63, "\r\n\t\t\t<input type=\"submit\" class=\"btn btn-primary\" value=\"Save\">\r\n\t\t\t");
	        builder.OpenElement(64, "button");
	        builder.AddAttribute(65, "type", "button");
	        // type=button keeps this button from submitting, so cancelling works even while the
	        // fields are invalid.
	        builder.AddAttribute(66, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.CancelCreateFirstSystemAsync));
	        builder.AddAttribute(67, "class", "btn btn-outline-secondary");
	        builder.AddContent(68, "Cancel");
	        builder.CloseElement();
	        builder.AddMarkupContent(69, "\r\n\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(70, "\r\n\t");
	    }
	}
}
