/*
 * Renders the edit form for one fieldset member template, where the user picks which field
 * template the member points to. BuildRenderTree wraps an EditForm around the view model's
 * FieldsetMemberTemplate. BuildFormContent supplies the form body, and BuildFieldTemplateOptions
 * fills the dropdown from ViewModel.Model.FieldTemplates. The chosen id is written straight onto
 * FieldsetMemberTemplate.FieldTemplateId. Save and Cancel then hand control back to the view
 * model, which accepts or cancels the edit.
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
    public class EditFieldsetMemberTemplate : ComponentBase
    {
        /// <summary>
        /// Must be set by the parent before the first render, with FieldsetMemberTemplate and Model
        /// present, because the render methods dereference them without checks.
        /// </summary>
        [Parameter]
        public ManageDataStructureTemplatesViewModel ViewModel { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>Edit Fieldset Member Template</h3>\r\n\r\n");
            builder.OpenElement(1, "div");
            // Each sequence number marks a fixed position in this code so Blazor can diff one
            // render against the next, so each call site must keep a constant number.
            builder.OpenComponent<EditForm>(2);
            builder.AddAttribute(3, "Model", (object)ViewModel.FieldsetMemberTemplate);
            // EditForm calls this only after the model passes validation; the callback has this
            // component as receiver, so it re-renders after the view model call returns.
            builder.AddAttribute(4, "OnValidSubmit",
                EventCallback.Factory.Create<EditContext>(this, () => ViewModel.AcceptFieldsetMemberTemplateEdit()));
            builder.AddAttribute(5, "autocomplete", "off");
            // The EditContext argument is ignored and the BuildFormContent method itself is
            // returned as the form body fragment.
            builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void BuildFormContent(RenderTreeBuilder builder)
        {
            // Placed inside the form so the model's CSLA rules feed the form's EditContext, which
            // both gates OnValidSubmit and supplies the messages shown below.
            builder.OpenComponent<CslaValidator>(10);
            builder.CloseComponent();

            builder.OpenElement(11, "div");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "form-field");
            builder.AddMarkupContent(14, "<label for=\"FieldTemplateId\" class=\"form-label\">Field Template:</label>");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "form-input-container");
            builder.OpenComponent<InputSelectNumber<int>>(17);
            builder.AddAttribute(18, "Id", "FieldTemplateId");
            // Must equal the WrapperId given to the validation messages below, or the input loses
            // its link to its error text.
            builder.AddAttribute(19, "aria-describedby", "FieldTemplateIdMessages");
            builder.AddAttribute(20, "class", "form-input form-input-med");
            builder.AddAttribute(21, "autocomplete", "not-applicable");
            builder.AddAttribute(22, "Value", ViewModel.FieldsetMemberTemplate.FieldTemplateId);
            builder.AddAttribute(23, "ValueChanged",
                EventCallback.Factory.Create<int>(this, value => ViewModel.FieldsetMemberTemplate.FieldTemplateId = value));
            // Names the edited property so validation state for FieldTemplateId is tracked against
            // the same field that the For expression below reads.
            builder.AddAttribute(24, "ValueExpression",
                (Expression<Func<int>>)(() => ViewModel.FieldsetMemberTemplate.FieldTemplateId));
            builder.AddAttribute(25, "ChildContent", (RenderFragment)BuildFieldTemplateOptions);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<CslaValidationMessages<int>>(26);
            builder.AddAttribute(27, "WrapperId", "FieldTemplateIdMessages");
            builder.AddAttribute(28, "WrapperClass", "form-validation-messages");
            builder.AddAttribute(29, "For",
                (Expression<Func<int>>)(() => ViewModel.FieldsetMemberTemplate.FieldTemplateId));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "form-buttons");
            builder.AddMarkupContent(32, "<input type=\"submit\" class=\"btn btn-primary\" value=\"Save\">");
            builder.OpenElement(33, "button");
            builder.AddAttribute(34, "type", "button");
            builder.AddAttribute(35, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.CancelFieldsetMemberTemplateEdit()));
            builder.AddAttribute(36, "class", "btn btn-outline-secondary");
            builder.AddContent(37, "Cancel");
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildFieldTemplateOptions(RenderTreeBuilder builder)
        {
            // Emits one option per field template, using its id as the value and its naming
            // template as the label. An empty list gives a select with no options. The sequence
            // numbers 40 to 42 repeat on every pass.
            foreach (FieldTemplateEdit fieldTemplate in ViewModel.Model.FieldTemplates)
            {
                builder.OpenElement(40, "option");
                builder.AddAttribute(41, "value", fieldTemplate.FieldTemplateId);
                builder.AddContent(42, fieldTemplate.FieldNamingTemplate);
                builder.CloseElement();
            }
        }
    }
}
