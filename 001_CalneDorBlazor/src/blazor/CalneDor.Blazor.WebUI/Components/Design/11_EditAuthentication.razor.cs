/*
 * Renders the page for editing a summary of authentication changes, reached at
 * /design/authentication inside DesignLayout. All data and actions belong to the injected view
 * model: OnInitializedAsync asks it to load, and BuildRenderTree shows a heading and a close
 * button, then shows the edit form only once the view model reports it is loaded.
 * BuildEditFormContent supplies the form body: one bound text area with CSLA validation and its
 * messages, plus Back and Next buttons. Each user action is forwarded to a view-model method, so
 * the component holds no state of its own.
 */
using Csla.Blazor;
using CalneDor.UIOrchestration.Design;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace CalneDor.Blazor.WebUI.Components.Design
{
    [Route("/design/authentication")]
    [Layout(typeof(DesignLayout))]
    public class EditAuthentication : ComponentBase
    {
        /// <summary>
        /// Filled by dependency injection before initialisation runs, so it can be used in
        /// OnInitializedAsync and in every render.
        /// </summary>
        [Inject]
        private EditAuthenticationViewModel _vm { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Blazor may render once while this await is pending, so the markup must cope with
            // data that is not loaded yet; the IsLoaded check below does that.
            await _vm.InitialiseAsync();
        }

        /// <summary>
        /// Each sequence number must stay fixed and unique within this component, because Blazor
        /// diffs renders by these numbers. The form body uses 12 to 56, which is why the closing
        /// markup here jumps from 11 to 57.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>Edit Authentication Changes</h3>\r\n");
            builder.AddMarkupContent(1, "<h5>Use this screen to provide a summary of any changes required to the authentication mechanism required as part of this delivery.</h5>\r\n");
            builder.OpenComponent<CloseButton>(2);
            // The close button is rendered even before loading finishes, so SaveAndCloseAsync can
            // be invoked while nothing has been loaded yet.
            builder.AddAttribute(3, "OnClickAsync", RuntimeHelpers.TypeCheck<EventCallback>(EventCallback.Factory.Create(this, _vm.SaveAndCloseAsync)));
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\r\n\r\n");
            // While IsLoaded is false only the heading and close button appear, which avoids
            // reading AuthenticationEdit before it has been loaded.
            if (_vm.IsLoaded)
            {
                builder.AddMarkupContent(5, "\t");
                builder.OpenElement(6, "div");
                builder.AddMarkupContent(7, "\r\n\t\t");
                builder.OpenComponent<EditForm>(8);
                // EditForm builds its EditContext around this object, so the validator and bound
                // inputs below all work against the same instance.
                builder.AddAttribute(9, "Model", RuntimeHelpers.TypeCheck<object>(_vm.AuthenticationEdit));
                // AcceptEditAsync runs only after the EditContext passes validation, including the
                // CSLA rules hooked in by CslaValidator.
                builder.AddAttribute(10, "OnValidSubmit", RuntimeHelpers.TypeCheck<EventCallback<EditContext>>(EventCallback.Factory.Create<EditContext>(this, _vm.AcceptEditAsync)));
                // The EditContext argument is ignored: the lambda just returns
                // BuildEditFormContent, which reads the model through the view model instead.
                builder.AddAttribute(11, "ChildContent", (RenderFragment<EditContext>)(context => BuildEditFormContent));
                builder.CloseComponent();
                builder.AddMarkupContent(57, "\r\n\t");
                builder.CloseElement();
                builder.AddMarkupContent(58, "\r\n");
            }
        }

        /// <summary>
        /// Runs as the EditForm's child content, so it renders inside the form and inside its
        /// cascaded EditContext.
        /// </summary>
        private void BuildEditFormContent(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(12, "\r\n\t\t\t");
            // Must sit inside the EditForm so it can attach to that form's EditContext.
            builder.OpenComponent<CslaValidator>(13);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\r\n\t\t\t");
            builder.OpenElement(15, "div");
            builder.AddMarkupContent(16, "\r\n\t\t\t\t");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "form-group");
            builder.AddMarkupContent(19, "\r\n\t\t\t\t\t");
            // The label's for value must match the text area Id set below, or clicking the label
            // will not focus the field.
            builder.AddMarkupContent(20, "<div>\r\n\t\t\t\t\t\t<label for=\"AuthenticationDetails\">Authentication:</label>\r\n\t\t\t\t\t</div>\r\n\t\t\t\t\t");
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "form-input");
            builder.AddMarkupContent(23, "\r\n\t\t\t\t\t\t");
            builder.OpenComponent<InputTextArea>(24);
            builder.AddAttribute(25, "rows", "10");
            builder.AddAttribute(26, "Id", "AuthenticationDetails");
            // Points to the WrapperId of the validation messages further down, so assistive
            // technology reads those messages with the field.
            builder.AddAttribute(27, "aria-describedby", "authenticationMessages");
            builder.AddAttribute(28, "class", "form-control");
            builder.AddAttribute(29, "Value", RuntimeHelpers.TypeCheck<string>(_vm.AuthenticationEdit.AuthenticationDetails));
            // Writes each change straight back to AuthenticationDetails on the edit object, so the
            // view model always sees the current text.
            builder.AddAttribute(30, "ValueChanged", RuntimeHelpers.TypeCheck<EventCallback<string>>(EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback(this, value => _vm.AuthenticationEdit.AuthenticationDetails = value, _vm.AuthenticationEdit.AuthenticationDetails))));
            // Tells the EditContext which field this input is, so validation state and CSS classes
            // are tracked per field.
            builder.AddAttribute(31, "ValueExpression", RuntimeHelpers.TypeCheck<Expression<Func<string>>>(() => _vm.AuthenticationEdit.AuthenticationDetails));
            builder.CloseComponent();
            builder.AddMarkupContent(32, "\r\n\t\t\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(33, "\r\n\t\t\t\t\t");
            builder.OpenComponent<CslaValidationMessages<string>>(34);
            builder.AddAttribute(35, "WrapperId", "authenticationMessages");
            builder.AddAttribute(36, "WrapperClass", "form-validation-messages");
            // Uses the same field expression as the input, so only that field's messages are shown
            // here.
            builder.AddAttribute(37, "For", RuntimeHelpers.TypeCheck<Expression<Func<string>>>(() => _vm.AuthenticationEdit.AuthenticationDetails));
            builder.CloseComponent();
            builder.AddMarkupContent(38, "\r\n\t\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(39, "\r\n\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(40, "\r\n\t\t\t");
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "form-buttons");
            builder.AddMarkupContent(43, "\r\n\t\t\t\t");
            builder.OpenElement(44, "input");
            builder.AddAttribute(45, "type", "submit");
            builder.AddAttribute(46, "class", "btn btn-outline-secondary");
            builder.AddAttribute(47, "value", "Back");
            // Because this is a submit input inside the form, a click runs BackClicked and also
            // submits the form, which calls AcceptEditAsync when validation passes.
            builder.AddAttribute<MouseEventArgs>(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _vm.BackClicked));
            builder.CloseElement();
            builder.AddMarkupContent(49, "\r\n\t\t\t\t");
            builder.OpenElement(50, "input");
            builder.AddAttribute(51, "type", "submit");
            builder.AddAttribute(52, "class", "btn btn-primary");
            builder.AddAttribute(53, "value", "Next");
            // Like Back, a click both calls NextClicked and submits the form.
            builder.AddAttribute<MouseEventArgs>(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _vm.NextClicked));
            builder.CloseElement();
            builder.AddMarkupContent(55, "\r\n\t\t\t");
            builder.CloseElement();
            builder.AddMarkupContent(56, "\r\n\t\t");
        }
    }
}
