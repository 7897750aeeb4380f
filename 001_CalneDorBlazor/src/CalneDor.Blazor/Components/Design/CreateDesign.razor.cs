/*
 * Renders the form for creating a design: a system picker, a name box, and Create and Cancel
 * buttons, all bound to a CreateDesignViewModel supplied by the parent. Initialisation awaits the
 * view model's InitialiseAsync. Rendering then reads and writes ViewModel.Model directly, so that
 * one model object is the state shared by the inputs, the validators and the submit handler.
 * EditForm runs data-annotation validation on submit and calls ViewModel.CreateDesignAsync only
 * when the model is valid. The Manage and Cancel buttons call straight into the view model without
 * validating.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using CalneDor.Blazor.WebUI.Components.Shared;
using CalneDor.UIOrchestration.Design;

namespace CalneDor.Blazor.WebUI.Components.Design
{
	public class CreateDesign : ComponentBase
    {
	    #region Parameters
	    /// <summary>
	    /// Read in every render pass and handler without a null check, so the parent must always
	    /// supply it.
	    /// </summary>
	    [Parameter]
	    public CreateDesignViewModel ViewModel { get; set; }
		#endregion

	    /// <summary>
	    /// Blazor renders once when the awaited work first yields and again when this task
	    /// completes, so BuildRenderTree can run while InitialiseAsync is still pending and reads
	    /// ViewModel.Model as it stands then.
	    /// </summary>
	    protected override async Task OnInitializedAsync()
	    {
	        await base.OnInitializedAsync();
		    await this.ViewModel.InitialiseAsync();
	    }

	    protected override void BuildRenderTree(RenderTreeBuilder builder)
	    {
	        // Sequence numbers are fixed literals the renderer uses to match frames between
	        // renders, so each call site must keep its number. This file keeps them unique across
	        // both methods: 0-7 and 79 here, 8-78 in RenderFormContent.
	        builder.AddMarkupContent(0, "<h3>Create New Design</h3>\r\n\r\n");
	        builder.OpenElement(1, "div");
	        builder.AddMarkupContent(2, "\r\n\t");
	        builder.OpenComponent<EditForm>(3);
	        builder.AddAttribute(4, "Model", (object)ViewModel.Model);
	        // Passing this as the receiver makes the component re-render after the handler
	        // finishes, so changes made by the view model appear. EditForm invokes it only after
	        // validation passes.
	        builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ViewModel.CreateDesignAsync));
	        builder.AddAttribute(6, "autocomplete", "off");
	        // The EditContext argument is ignored; the RenderFormContent method group becomes the
	        // RenderFragment that the form renders as its body.
	        builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
	        builder.CloseComponent();
	        builder.AddMarkupContent(79, "\r\n");
	        builder.CloseElement();
	    }

	    private void RenderFormContent(RenderTreeBuilder builder)
	    {
	        builder.AddMarkupContent(8, "\r\n\t\t");
	        // Validates ViewModel.Model against its data-annotation attributes and feeds the
	        // ValidationMessage components below.
	        builder.OpenComponent<DataAnnotationsValidator>(9);
	        builder.CloseComponent();
	        builder.AddMarkupContent(10, "\r\n\t\t");
	        builder.OpenElement(11, "div");
	        builder.AddMarkupContent(12, "\r\n\t\t\t");

	        // System field
	        builder.OpenElement(13, "div");
	        builder.AddAttribute(14, "class", "form-field");
	        builder.AddMarkupContent(15, "\r\n\t\t\t\t");
	        builder.AddMarkupContent(16, "<label for=\"SystemId\" class=\"form-label\">System:</label>\r\n\t\t\t\t");
	        builder.OpenElement(17, "div");
	        builder.AddAttribute(18, "class", "form-input-container");
	        builder.AddMarkupContent(19, "\r\n\t\t\t\t\t");
	        builder.OpenComponent<SystemSelector>(20);
	        builder.AddAttribute(21, "Id", "SystemId");
	        builder.AddAttribute(22, "aria-describedby", "systemIdMessages");
	        builder.AddAttribute(23, "class", "form-input system-select");
	        builder.AddAttribute(24, "Value", (object)ViewModel.Model.SystemId);
	        // Writes the chosen id straight back into the model; with Value and ValueExpression
	        // this makes up a two-way binding.
	        builder.AddAttribute(25, "ValueChanged", EventCallback.Factory.Create<int>(this, value => ViewModel.Model.SystemId = value));
	        // Identifies the bound field to the EditContext, so validation results for SystemId
	        // attach to this input and reach the matching message.
	        builder.AddAttribute(26, "ValueExpression", (Expression<Func<int>>)(() => ViewModel.Model.SystemId));
	        builder.CloseComponent();
	        builder.AddMarkupContent(27, "\r\n\t\t\t\t\t");
	        builder.OpenElement(28, "button");
	        builder.AddAttribute(29, "type", "button");
	        // type=button keeps this button from submitting the form, so ManageSystems runs
	        // without triggering validation or CreateDesignAsync.
	        builder.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.ManageSystems));
	        builder.AddAttribute(31, "class", "btn btn-outline-secondary");
	        builder.AddContent(32, "Manage ...");
	        builder.CloseElement();
	        builder.AddMarkupContent(33, "\r\n\t\t\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(34, "\r\n\t\t\t\t");
	        builder.OpenElement(35, "div");
	        builder.AddAttribute(36, "id", "systemIdMessages");
	        builder.AddMarkupContent(37, "\r\n\t\t\t\t\t");
	        builder.OpenComponent<ValidationMessage<int>>(38);
	        // Uses the same expression as the selector's ValueExpression, which is how this
	        // message finds the errors raised for SystemId.
	        builder.AddAttribute(39, "For", (Expression<Func<int>>)(() => ViewModel.Model.SystemId));
	        builder.CloseComponent();
	        builder.AddMarkupContent(40, "\r\n\t\t\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(41, "\r\n\t\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(42, "\r\n\r\n\t\t\t");

	        // Design name field
	        builder.OpenElement(43, "div");
	        builder.AddAttribute(44, "class", "form-field");
	        builder.AddMarkupContent(45, "\r\n\t\t\t\t");
	        builder.AddMarkupContent(46, "<label for=\"DesignName\" class=\"form-label\">Name:</label>\r\n\t\t\t\t");
	        builder.OpenElement(47, "div");
	        builder.AddAttribute(48, "class", "form-input-container");
	        builder.AddMarkupContent(49, "\r\n\t\t\t\t\t");
	        builder.OpenComponent<InputText>(50);
	        builder.AddAttribute(51, "Id", "DesignName");
	        builder.AddAttribute(52, "aria-describedby", "designNameMessages");
	        builder.AddAttribute(53, "class", "form-input form-input-med");
	        builder.AddAttribute(54, "autocomplete", "design-name");
	        builder.AddAttribute(55, "Value", ViewModel.Model.DesignName);
	        // Stores the typed name on the model, which is the object the validator checks on
	        // submit.
	        builder.AddAttribute(56, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Model.DesignName = value));
	        builder.AddAttribute(57, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.Model.DesignName));
	        builder.CloseComponent();
	        builder.AddMarkupContent(58, "\r\n\t\t\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(59, "\r\n\t\t\t\t");
	        builder.OpenElement(60, "div");
	        builder.AddAttribute(61, "id", "designNameMessages");
	        builder.AddMarkupContent(62, "\r\n\t\t\t\t\t");
	        builder.OpenComponent<ValidationMessage<string>>(63);
	        builder.AddAttribute(64, "For", (Expression<Func<string>>)(() => ViewModel.Model.DesignName));
	        builder.CloseComponent();
	        builder.AddMarkupContent(65, "\r\n\t\t\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(66, "\r\n\t\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(67, "\r\n\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(68, "\r\n\t\t");

	        // Action buttons
	        builder.OpenElement(69, "div");
	        builder.AddAttribute(70, "class", "action-buttons");
	        // This plain submit input is what triggers the EditForm's validation and, when the
	        // model is valid, OnValidSubmit.
	        builder.AddMarkupContent(71, "\r\n\t\t\t<input type=\"submit\" class=\"btn btn-primary\" value=\"Create\">\r\n\t\t\t");
	        builder.OpenElement(72, "button");
	        builder.AddAttribute(73, "type", "button");
	        // Cancel is also type=button, so it bypasses validation entirely.
	        builder.AddAttribute(74, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.Cancel));
	        builder.AddAttribute(75, "class", "btn btn-outline-secondary");
	        builder.AddContent(76, "Cancel");
	        builder.CloseElement();
	        builder.AddMarkupContent(77, "\r\n\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(78, "\r\n\t");
	    }
	}
}
