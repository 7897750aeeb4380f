/*
 * A routed page (in FocusLayout) for moving a design version to a new status, driven entirely by
 * the injected view model. Once initialised, it renders two headings and, only while the view
 * model's current view is EditModel, an edit form with a single select. That select is bound to
 * the model's NewDesignVersionStatusId and filled with the next statuses from the view model's
 * list. Valid submission calls AcceptModelEditAsync, and the Cancel button calls CancelModelEdit.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using CalneDor.Blazor.WebUI.Components.Shared;
using CalneDor.Core.Design;
using CalneDor.UIOrchestration.Design;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace CalneDor.Blazor.WebUI.Components.Design {
    /// <summary>Update Design Version Status</summary>
    [Route("/design/updatestatus")]
    [Layout(typeof(FocusLayout))]
    public class ChangeDesignVersionStatus : ComponentBase {
        /// <summary>
        /// The view model holds all state the markup reads (CurrentView, Model, List); the
        /// component keeps none of its own.
        /// </summary>
        [Inject] private ChangeDesignVersionStatusViewModel _vm { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            // Sequence numbers are fixed per call site so Blazor's diff can match frames between
            // renders; each site needs its own constant number.
            builder.AddMarkupContent(0, "<h3>Update Design Version Status</h3>\r\n");
            builder.AddMarkupContent(1, "<h5>Use this screen to update the design version to a different status</h5>\r\n\r\n");
            // In any other view only the two headings render, so Model and List are not read here.
            if (_vm.CurrentView != ChangeDesignVersionStatusViewModel.AvailableViews.EditModel) {
                return;
            }

            builder.OpenElement(2, "div");
            builder.OpenComponent<EditForm>(3);
            builder.AddAttribute(4, "Model", _vm.Model);
            // EditForm raises this only after validation passes; passing this as receiver makes
            // the component re-render when the task finishes.
            builder.AddAttribute(5, "OnValidSubmit",
                EventCallback.Factory.Create<EditContext>(this, new Func<Task>(_vm.AcceptModelEditAsync)));
            builder.AddAttribute(6, "autocomplete", "off");
            // The EditContext argument is ignored; the fragment just renders the form body below.
            builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => BuildEditFormContent));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void BuildEditFormContent(RenderTreeBuilder builder) {
            // Attaches the model's data-annotation rules to the form's EditContext, which is what
            // decides whether OnValidSubmit fires.
            builder.OpenComponent<DataAnnotationsValidator>(10);
            builder.CloseComponent();

            builder.OpenElement(11, "div");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "form-field");
            builder.AddMarkupContent(14, "<label for=\"NewDesignVersionStatusId\" class=\"form-label\">New Status:</label>");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "form-input-container");
            builder.OpenComponent<InputSelectNumber<short>>(17);
            builder.AddAttribute(18, "id", "NewDesignVersionStatusId");
            builder.AddAttribute(19, "aria-describedby", "newDesignVersionStatusIdMessages");
            builder.AddAttribute(20, "class", "form-input form-input-med");
            builder.AddAttribute(21, "Value", _vm.Model.NewDesignVersionStatusId);
            builder.AddAttribute(22, "ValueChanged",
                EventCallback.Factory.Create<short>(this, new Action<short>(value => _vm.Model.NewDesignVersionStatusId = value)));
            // Value, ValueChanged and ValueExpression together give two-way binding; the
            // expression identifies the field so validation state attaches to it.
            builder.AddAttribute(23, "ValueExpression", (Expression<Func<short>>)(() => _vm.Model.NewDesignVersionStatusId));
            builder.AddAttribute(24, "ChildContent", (RenderFragment)BuildStatusOptions);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "id", "newDesignVersionStatusIdMessages");
            builder.OpenComponent<ValidationMessage<short>>(27);
            // Uses the same field expression, so errors for NewDesignVersionStatusId appear here,
            // in the container the select's aria-describedby names.
            builder.AddAttribute(28, "For", (Expression<Func<short>>)(() => _vm.Model.NewDesignVersionStatusId));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "action-buttons");
            builder.AddMarkupContent(31, "<input type=\"submit\" class=\"btn btn-primary\" value=\"Update\">");
            builder.OpenElement(32, "button");
            builder.AddAttribute(33, "type", "button");
            // type=button keeps this from submitting the form, so cancelling bypasses validation.
            builder.AddAttribute(34, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(this, new Action(_vm.CancelModelEdit)));
            builder.AddAttribute(35, "class", "btn btn-outline-secondary");
            builder.AddContent(36, "Cancel");
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildStatusOptions(RenderTreeBuilder builder) {
            // With an empty list the select has no options; reusing sequence numbers 40–42 on each
            // loop iteration is fine because each iteration emits the same structure.
            foreach (DesignVersionStatusProgressInfo status in _vm.List) {
                builder.OpenElement(40, "option");
                builder.AddAttribute(41, "value", status.NextDesignVersionStatusId);
                builder.AddContent(42, status.NextDesignVersionStatusName);
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Do on Initialize
        /// </summary>
        protected override async Task OnInitializedAsync() {
            await base.OnInitializedAsync();
            await _vm.InitialiseAsync();
        }
    }
}
