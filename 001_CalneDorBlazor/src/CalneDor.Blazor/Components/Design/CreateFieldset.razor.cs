/*
 * Renders a form that picks the purpose of a new fieldset and then accepts or cancels the addition
 * through a ManageDataStructuresViewModel supplied by the parent. Unlike the other forms here, the
 * view model itself is the EditForm model, so FieldsetPurpose is both the bound value and part of
 * what data-annotation validation checks. A valid submit calls AcceptFieldsetAddition, and Cancel
 * calls CancelFieldsetAddition without validating. A separate static fragment builds the option
 * list and is handed to the select component as its child content.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using CalneDor.Blazor.WebUI.Components.Shared;
using CalneDor.Core.Design;
using CalneDor.UIOrchestration.Design;

namespace CalneDor.Blazor.WebUI.Components.Design
{
	public class CreateFieldset : ComponentBase
    {
	    #region Parameters
	    /// <summary>
	    /// Serves as both the form model and the handler target. This component has no
	    /// initialisation step, so the view model must be ready before the first render.
	    /// </summary>
	    [Parameter]
	    public ManageDataStructuresViewModel ViewModel { get; set; }
		#endregion

	    protected override void BuildRenderTree(RenderTreeBuilder builder)
	    {
	        builder.AddMarkupContent(0, "<h3>Create New Fieldset</h3>\r\n\r\n");
	        builder.OpenElement(1, "div");
	        builder.AddMarkupContent(2, "\r\n\t");
	        builder.OpenComponent<EditForm>(3);
	        // Because the whole view model is bound, validation attributes on any of its
	        // properties apply to this form, not just those on FieldsetPurpose.
	        builder.AddAttribute(4, "Model", (object)ViewModel);
	        builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ViewModel.AcceptFieldsetAddition));
	        builder.AddAttribute(6, "autocomplete", "off");
	        // RenderFormContent ignores the EditContext. The sequence numbers it uses, 8-48, do
	        // not overlap the 0-7 and 49 used in this method.
	        builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
	        builder.CloseComponent();
	        builder.AddMarkupContent(49, "\r\n");
	        builder.CloseElement();
	    }

	    private void RenderFormContent(RenderTreeBuilder builder)
	    {
	        builder.AddMarkupContent(8, "\r\n\t\t");
	        builder.OpenComponent<DataAnnotationsValidator>(9);
	        builder.CloseComponent();
	        builder.AddMarkupContent(10, "\r\n\t\t");
	        builder.OpenElement(11, "div");
	        builder.AddMarkupContent(12, "\r\n\t\t\t");

	        // Purpose field
	        builder.OpenElement(13, "div");
	        builder.AddAttribute(14, "class", "form-field");
	        builder.AddMarkupContent(15, "\r\n\t\t\t\t");
	        builder.AddMarkupContent(16, "<label for=\"SystemId\" class=\"form-label\">Purpose:</label>\r\n\t\t\t\t");
	        builder.OpenElement(17, "div");
	        builder.AddAttribute(18, "class", "form-input-container");
	        builder.AddMarkupContent(19, "\r\n\t\t\t\t\t");
	        // Generic over the enum, so Value, ValueChanged and ValueExpression carry
	        // FieldsetBehaviours values rather than strings.
	        builder.OpenComponent<InputSelectNumber<FieldsetBehaviours>>(20);
	        builder.AddAttribute(21, "class", "fieldset-purpose");
	        builder.AddAttribute(22, "Value", (object)ViewModel.FieldsetPurpose);
	        // Stores the selection on the view model; with Value and ValueExpression this forms
	        // the two-way binding.
	        builder.AddAttribute(23, "ValueChanged", EventCallback.Factory.Create<FieldsetBehaviours>(this, value => ViewModel.FieldsetPurpose = value));
	        builder.AddAttribute(24, "ValueExpression", (Expression<Func<FieldsetBehaviours>>)(() => ViewModel.FieldsetPurpose));
	        // The static method group becomes the select's child content. Its frames use sequence
	        // numbers 26-34, which fall between the 25 and 35 around this call.
	        builder.AddAttribute(25, "ChildContent", (RenderFragment)RenderPurposeOptions);
	        builder.CloseComponent();
	        builder.AddMarkupContent(35, "\r\n\t\t\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(36, "\r\n\t\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(37, "\r\n\r\n\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(38, "\r\n\t\t");

	        // Action buttons
	        builder.OpenElement(39, "div");
	        builder.AddAttribute(40, "class", "action-buttons");
	        builder.AddMarkupContent(41, "\r\n\t\t\t<input type=\"submit\" class=\"btn btn-primary\" value=\"Create\">\r\n\t\t\t");
	        builder.OpenElement(42, "button");
	        builder.AddAttribute(43, "type", "button");
	        // type=button, so cancelling skips validation and never reaches
	        // AcceptFieldsetAddition.
	        builder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.CancelFieldsetAddition));
	        builder.AddAttribute(45, "class", "btn btn-outline-secondary");
	        builder.AddContent(46, "Cancel");
	        builder.CloseElement();
	        builder.AddMarkupContent(47, "\r\n\t\t");
	        builder.CloseElement();
	        builder.AddMarkupContent(48, "\r\n\t");
	    }

	    /// <summary>
	    /// Static because it uses no instance state. It offers only two options, Index and General,
	    /// and each option's value is the enum member itself, passed as an object attribute.
	    /// </summary>
	    private static void RenderPurposeOptions(RenderTreeBuilder builder)
	    {
	        builder.AddMarkupContent(26, "\r\n\t\t\t\t\t\t");
	        builder.OpenElement(27, "option");
	        builder.AddAttribute(28, "value", (object)FieldsetBehaviours.Index);
	        builder.AddContent(29, "Index");
	        builder.CloseElement();
	        builder.AddMarkupContent(30, "\r\n\t\t\t\t\t\t");
	        builder.OpenElement(31, "option");
	        builder.AddAttribute(32, "value", (object)FieldsetBehaviours.General);
	        builder.AddContent(33, "General");
	        builder.CloseElement();
	        builder.AddMarkupContent(34, "\r\n\t\t\t\t\t");
	    }
	}
}
