/*
 * Renders the edit form for a fieldset template: a text input for its naming template, a grid of
 * its member templates, and Save and Cancel buttons. BuildRenderTree wraps an EditForm around the
 * view model's FieldsetTemplate, and BuildFormContent fills it. The component keeps no state of
 * its own. Each button passes its action to the view model, which adds, reorders, edits or deletes
 * members and accepts or cancels the whole edit. The next render then shows whatever the view
 * model holds.
 */
using Csla.Blazor;
using CalneDor.Core.Templating.DataStructures;
using CalneDor.UIOrchestration.Templating.DataStructures;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace CalneDor.Blazor.WebUI.Components.Templating.DataStructures
{
    public class EditFieldsetTemplate : ComponentBase
    {
        /// <summary>
        /// Must be set by the parent before the first render, with FieldsetTemplate present, since
        /// every render reads it without a null check.
        /// </summary>
        [Parameter]
        public ManageDataStructureTemplatesViewModel ViewModel { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>Edit Fieldset Template</h3>\r\n\r\n");
            builder.OpenElement(1, "div");
            builder.OpenComponent<EditForm>(2);
            // The form validates this instance, and the input below writes its changes into the
            // same FieldsetTemplate object.
            builder.AddAttribute(3, "Model", (object)ViewModel.FieldsetTemplate);
            builder.AddAttribute(4, "OnValidSubmit",
                EventCallback.Factory.Create<EditContext>(this, () => ViewModel.AcceptFieldsetTemplateEdit()));
            builder.AddAttribute(5, "autocomplete", "off");
            // The EditContext argument is unused; the lambda just returns the BuildFormContent
            // method as the form body.
            builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void BuildFormContent(RenderTreeBuilder builder)
        {
            // Hooks the model's CSLA rules into the form's EditContext, so OnValidSubmit fires
            // only when those rules pass and the message component below has errors to show.
            builder.OpenComponent<CslaValidator>(10);
            builder.CloseComponent();

            builder.OpenElement(11, "div");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "form-field");
            builder.AddMarkupContent(14, "<label for=\"FieldsetNamingTemplate\" class=\"form-label\">Fieldset Naming Template:</label>");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "form-input-container");
            builder.OpenComponent<InputText>(17);
            builder.AddAttribute(18, "Id", "FieldsetNamingTemplate");
            // Must match the WrapperId of the validation messages below so assistive technology
            // links the input to its errors.
            builder.AddAttribute(19, "aria-describedby", "FieldsetNamingTemplateMessages");
            builder.AddAttribute(20, "class", "form-input form-input-med");
            builder.AddAttribute(21, "autocomplete", "not-applicable");
            builder.AddAttribute(22, "Value", ViewModel.FieldsetTemplate.FieldsetNamingTemplate);
            builder.AddAttribute(23, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => ViewModel.FieldsetTemplate.FieldsetNamingTemplate = value));
            // Names the bound property so validation messages for FieldsetNamingTemplate line up
            // with the For expression used below.
            builder.AddAttribute(24, "ValueExpression",
                (Expression<Func<string>>)(() => ViewModel.FieldsetTemplate.FieldsetNamingTemplate));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<CslaValidationMessages<string>>(25);
            builder.AddAttribute(26, "WrapperId", "FieldsetNamingTemplateMessages");
            builder.AddAttribute(27, "WrapperClass", "form-validation-messages");
            builder.AddAttribute(28, "For",
                (Expression<Func<string>>)(() => ViewModel.FieldsetTemplate.FieldsetNamingTemplate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "fieldset-members-section");
            builder.AddMarkupContent(32, "<p>Fields:</p>");
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "list-grid fieldsetmembers-grid");
            // Two header cells are emitted here, and each member below adds exactly two cells,
            // name and buttons, which keeps the grid's columns aligned.
            builder.AddMarkupContent(35, "<div class=\"list-grid-header fieldsetmembers-field-name\">Name</div>\r\n<div class=\"list-grid-header fieldsetmembers-field-buttons\"></div>");

            // Members are listed in their stored order, which the up and down buttons change. An
            // empty list leaves only the header row, and sequence numbers 40 to 62 are reused on
            // each pass.
            foreach (FieldsetMemberTemplateEdit member in ViewModel.FieldsetTemplate.FieldsetMemberTemplates)
            {
                builder.OpenElement(40, "div");
                builder.AddContent(41, member.FieldTemplateName);
                builder.CloseElement();

                builder.OpenElement(42, "div");

                builder.OpenElement(43, "button");
                builder.AddAttribute(44, "type", "button");
                builder.AddAttribute(45, "onclick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.MoveFieldsetMemberTemplateUp(member)));
                builder.AddAttribute(46, "class", "btn btn-outline-secondary");
                builder.AddMarkupContent(47, "<span class=\"oi oi-arrow-thick-top\"></span>");
                builder.CloseElement();

                builder.OpenElement(48, "button");
                builder.AddAttribute(49, "type", "button");
                builder.AddAttribute(50, "onclick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.MoveFieldsetMemberTemplateDown(member)));
                builder.AddAttribute(51, "class", "btn btn-outline-secondary");
                builder.AddMarkupContent(52, "<span class=\"oi oi-arrow-thick-bottom\"></span>");
                builder.CloseElement();

                builder.OpenElement(53, "button");
                builder.AddAttribute(54, "type", "button");
                builder.AddAttribute(55, "onclick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.EditFieldsetMemberTemplate(member)));
                builder.AddAttribute(56, "class", "btn btn-outline-primary");
                builder.AddContent(57, "Edit");
                builder.CloseElement();

                builder.OpenElement(58, "button");
                builder.AddAttribute(59, "type", "button");
                builder.AddAttribute(60, "onclick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.DeleteFieldsetMemberTemplate(member)));
                builder.AddAttribute(61, "class", "btn btn-outline-secondary");
                builder.AddContent(62, "Delete");
                builder.CloseElement();

                builder.CloseElement();
            }

            builder.CloseElement();

            builder.OpenElement(70, "div");
            builder.AddAttribute(71, "class", "action-buttons");
            builder.OpenElement(72, "button");
            builder.AddAttribute(73, "type", "button");
            // Adding is left entirely to the view model; the new row shows up on the re-render
            // that follows this callback.
            builder.AddAttribute(74, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.AddFieldsetMemberTemplate()));
            builder.AddAttribute(75, "class", "btn btn-outline-secondary");
            builder.AddContent(76, "Add Field");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "form-buttons");
            // This is the only submit control: pressing it runs validation and calls
            // AcceptFieldsetTemplateEdit only if the model passes. Every other button is
            // type=button and never submits.
            builder.AddMarkupContent(82, "<input type=\"submit\" class=\"btn btn-primary\" value=\"Save\">");
            // With type=button, Cancel skips validation and goes straight to the view model's
            // cancel handler.
            builder.OpenElement(83, "button");
            builder.AddAttribute(84, "type", "button");
            builder.AddAttribute(85, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.CancelFieldsetTemplateEdit()));
            builder.AddAttribute(86, "class", "btn btn-outline-secondary");
            builder.AddContent(87, "Cancel");
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
