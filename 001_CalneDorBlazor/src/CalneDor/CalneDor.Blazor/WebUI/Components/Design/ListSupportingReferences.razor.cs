/*
 * Renders the list of a design's supporting references from the ManageReferencesViewModel given by
 * the parent, with Edit and Delete buttons on each entry, a close button above, and Add, Back and
 * Next buttons below. The component keeps no state of its own: each button hands control to a
 * view-model method. Every callback is created with this component as receiver, so once a handler
 * completes Blazor re-renders this list and picks up any change to ViewModel.List.
 */
namespace CalneDor.Blazor.WebUI.Components.Design
{
    using CalneDor.Core.Design;
    using CalneDor.UIOrchestration.Design;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;

    public class ListSupportingReferences : ComponentBase
    {
        /// <summary>
        /// The view model
        /// </summary>
        /// <value>The view model.</value>
        [Parameter]
        public ManageReferencesViewModel ViewModel { get; set; }

        /// <summary>
        /// Sequence numbers are constants so frames match across renders, and the loop body reuses
        /// 12 to 28 for every item. ViewModel must be set before the first render, since Cancel and
        /// List are read here without a null check.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>Edit References</h3>\r\n");
            builder.AddMarkupContent(1, "<h5>Use this screen to add links to external information that is relevant to the design.</h5>\r\n");
            builder.OpenComponent<CloseButton>(2);
            // Cancel goes to CloseButton as its OnClickAsync parameter rather than as a DOM
            // handler, so CloseButton decides when it is invoked.
            builder.AddAttribute(3, "OnClickAsync", EventCallback.Factory.Create(this, ViewModel.Cancel));
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\r\n\r\n");

            builder.OpenElement(5, "div");
            builder.AddMarkupContent(6, "\r\n\t");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "list-grid grid-2col references-grid");
            builder.AddMarkupContent(9, "\r\n\t\t");
            builder.AddMarkupContent(10, "<div class=\"list-grid-header references-field-name\">Description</div>\r\n\t\t");
            builder.AddMarkupContent(11, "<div class=\"list-grid-header references-field-buttons\">Actions</div>\r\n");

            // An empty List leaves just the two header cells; each item adds exactly two cells,
            // description then actions, to pair with those headers.
            foreach (SupportingReferenceInfo referenceInfo in ViewModel.List)
            {
                builder.AddMarkupContent(12, "\t\t\t");
                builder.OpenElement(13, "div");
                // AddContent emits an encoded text frame, unlike the AddMarkupContent calls, so
                // any HTML in a description shows as literal characters.
                builder.AddContent(14, referenceInfo.SupportingReferenceDescription);
                builder.CloseElement();
                builder.AddMarkupContent(15, "\r\n\t\t\t");

                builder.OpenElement(16, "div");
                builder.AddMarkupContent(17, "\r\n\t\t\t\t");

                builder.OpenElement(18, "button");
                // The lambda captures the foreach variable, which C# makes fresh on each
                // iteration, so every row passes its own id: with rows for ids 7 and 9, Edit on
                // the second row calls EditReferenceAsync(9).
                builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                    async () => await ViewModel.EditReferenceAsync(referenceInfo.SupportingReferenceId)));
                builder.AddAttribute(20, "class", "btn btn-outline-primary");
                builder.AddContent(21, "Edit");
                builder.CloseElement();
                builder.AddMarkupContent(22, "\r\n\t\t\t\t");

                builder.OpenElement(23, "button");
                builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                    async () => await ViewModel.DeleteReferenceAsync(referenceInfo.SupportingReferenceId)));
                builder.AddAttribute(25, "class", "btn btn-outline-secondary");
                builder.AddContent(26, "Delete");
                builder.CloseElement();
                builder.AddMarkupContent(27, "\r\n\t\t\t");

                builder.CloseElement();
                builder.AddMarkupContent(28, "\r\n");
            }

            builder.AddMarkupContent(29, "\t");
            builder.CloseElement();
            builder.AddMarkupContent(30, "\r\n");
            builder.CloseElement();
            builder.AddMarkupContent(31, "\r\n");

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "action-buttons");
            builder.AddMarkupContent(34, "\r\n\t");
            builder.OpenElement(35, "button");
            // Add, Back and Next are bound as method groups that carry no id, unlike the per-row
            // buttons.
            builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.AddReferenceAsync));
            builder.AddAttribute(37, "class", "btn btn-outline-secondary");
            builder.AddContent(38, "Add");
            builder.CloseElement();
            builder.AddMarkupContent(39, "\r\n");
            builder.CloseElement();
            builder.AddMarkupContent(40, "\r\n");

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "action-buttons");
            builder.AddMarkupContent(43, "\r\n\t");
            builder.OpenElement(44, "button");
            builder.AddAttribute(45, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.Back));
            builder.AddAttribute(46, "class", "btn btn-outline-secondary");
            builder.AddContent(47, "Back");
            builder.CloseElement();
            builder.AddMarkupContent(48, "\r\n\t");
            builder.OpenElement(49, "button");
            builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.Next));
            builder.AddAttribute(51, "class", "btn btn-primary");
            builder.AddContent(52, "Next");
            builder.CloseElement();
            builder.AddMarkupContent(53, "\r\n");
            builder.CloseElement();
        }
    }
}
