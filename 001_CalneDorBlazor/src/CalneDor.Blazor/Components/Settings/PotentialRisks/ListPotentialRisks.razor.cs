/*
 * Renders a settings screen that lists potential risks held by the supplied view model and hands
 * every user action back to it. Fixed header markup comes first, then a two-column grid with a
 * name cell and Edit/Delete buttons for each entry in ViewModel.List, then Add and Close buttons.
 * The component keeps no state of its own, so ViewModel must be set before the first render.
 */
using CalneDor.UIOrchestration.Settings.PotentialRisks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Threading.Tasks;

namespace CalneDor.Blazor.WebUI.Components.Settings.PotentialRisks
{
    public class ListPotentialRisks : ComponentBase
    {
        /// <summary>
        /// Set by the parent component; BuildRenderTree dereferences it without a null check.
        /// </summary>
        [Parameter]
        public ManagePotentialRisksViewModel ViewModel { get; set; }

        /// <summary>
        /// Sequence numbers are fixed per source position rather than counted, so the loop body
        /// reuses 10–26 on every iteration; Blazor's diffing relies on that stability.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>Edit Potential Risks</h3>\r\n");
            builder.AddMarkupContent(1, "<h5>Use this screen to manage the list of potential risks for selection during a risk assessment.</h5>\r\n");
            builder.AddMarkupContent(2, "<h6>Potential risks and their associated mitigations help developers analyse the potential for issues in the features</h6>\r\n");
            builder.AddMarkupContent(3, "<h6>that they develop and ensure that sufficient steps are taken to avoid the risk that the feature represents.</h6>\r\n\r\n");
            builder.OpenElement(4, "div");
            builder.AddMarkupContent(5, "\r\n\t");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "list-grid grid-2col PotentialRisk-grid");
            builder.AddMarkupContent(8, "\r\n\t\t");
            // Two header cells, matching the two divs each list entry emits below.
            builder.AddMarkupContent(9, "<div class=\"list-grid-header PotentialRisk-field-name\">Name</div>\r\n\t\t<div class=\"list-grid-header PotentialRisk-field-buttons\"></div>\r\n");
            // An empty list renders just the headers; a null List throws here.
            foreach (var info in ViewModel.List)
            {
                builder.AddMarkupContent(10, "\t\t\t");
                builder.OpenElement(11, "div");
                builder.AddContent(12, info.RiskTitle);
                builder.CloseElement();
                builder.AddMarkupContent(13, "\r\n\t\t\t");
                builder.OpenElement(14, "div");
                builder.AddMarkupContent(15, "\r\n\t\t\t\t");
                builder.OpenElement(16, "button");
                // The lambda captures this iteration's info, so each row's button passes its own
                // PotentialRiskId; creating the callback with this as receiver re-renders the
                // component once the awaited task finishes.
                builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () => await ViewModel.BeginEditModelAsync(info.PotentialRiskId))));
                builder.AddAttribute(18, "class", "btn btn-outline-secondary");
                builder.AddContent(19, "Edit");
                builder.CloseElement();
                builder.AddMarkupContent(20, "\r\n\t\t\t\t");
                builder.OpenElement(21, "button");
                builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () => await ViewModel.DeleteModelAsync(info.PotentialRiskId))));
                builder.AddAttribute(23, "class", "btn btn-outline-secondary");
                builder.AddContent(24, "Delete");
                builder.CloseElement();
                builder.AddMarkupContent(25, "\r\n\t\t\t");
                // Closes the per-row div that holds both buttons.
                builder.CloseElement();
                builder.AddMarkupContent(26, "\r\n");
            }
            builder.AddMarkupContent(27, "\t");
            // Closes the grid div, then the outer wrapper div is closed below.
            builder.CloseElement();
            builder.AddMarkupContent(28, "\r\n");
            builder.CloseElement();
            builder.AddMarkupContent(29, "\r\n");
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "action-buttons");
            builder.AddMarkupContent(32, "\r\n\t");
            builder.OpenElement(33, "button");
            // The method group binds to the ViewModel instance present at render time.
            builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ViewModel.BeginAddModelAsync)));
            builder.AddAttribute(35, "class", "btn btn-outline-secondary");
            builder.AddContent(36, "Add");
            builder.CloseElement();
            builder.AddMarkupContent(37, "\r\n\t");
            builder.OpenElement(38, "button");
            // CancelList is synchronous, so it is wrapped as an Action rather than a Func<Task>.
            builder.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ViewModel.CancelList)));
            builder.AddAttribute(40, "class", "btn btn-outline-secondary");
            builder.AddContent(41, "Close");
            builder.CloseElement();
            builder.AddMarkupContent(42, "\r\n");
            builder.CloseElement();
        }

        /// <summary>
        /// Adds nothing beyond the base call; the list shown is whatever ViewModel already holds.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
        }
    }
}
