/*
 * Renders a fixed notice that datastore upgrades must be applied, with a single Continue button.
 * The page text is static markup. The only dynamic part is the button's click handler, which calls
 * InitiateUpgradeProcessAsync on the ViewModel parameter. The parent must assign ViewModel before
 * the first render, since rendering reads it directly.
 */
using System;
using System.Threading.Tasks;
using CalneDor.UIOrchestration.Initialisation;
using Csla;
using Csla.Core;
using Csla.Rules;
using Csla.Rules.CommonRules;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
namespace CalneDor.Blazor.WebUI.Components.Initialisation {
  /// <summary>
  /// View asking the user to confirm that datastore upgrades are to be applied.
  /// </summary>
  public class ConfirmDatastoreInitialisation : ComponentBase
  {
       
        #region Parameters

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        [Parameter]
        public ManageDatastoreUpgradesViewModel ViewModel { get; set; } = default!;
        #endregion

        #region Rendering

        /// <summary>
        /// Sequence numbers 0 to 16 are literal and increasing so Blazor's diff can match frames
        /// between renders; keep them constant when editing rather than computing them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>Datastore Upgrades Required</h3>\r\n\r\n");
            // This outer div stays open until the final CloseElement; each OpenElement needs
            // exactly one matching close.
            builder.OpenElement(1, "div");
            builder.AddMarkupContent(2, "\r\n\t");
            builder.AddMarkupContent(3, "<div>Your datastore needs to have updates applied before the application can be used.</div>\r\n\t");
            builder.AddMarkupContent(4, "<div>This wizard will walk you through the process of applying those changes, including asking for a connection with sufficient permissions.</div>\r\n\t");
            builder.AddMarkupContent(5, "<div>NOTE: you should not perform these upgrades at the same time as anyone else. Please check with other team members before continuing.</div>\r\n\t");
            builder.AddMarkupContent(6, "<div>Please close the application if you do not wish to perform these upgrades.</div>\r\n\t");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "form-buttons");
            builder.AddMarkupContent(9, "\r\n\t\t");

            builder.OpenElement(10, "button");
            builder.AddAttribute(11, "type", "button");
            // Reading ViewModel here throws if the parameter was never set. Creating the callback
            // with this as receiver makes the component re-render after the returned task
            // completes.
            Func<Task> continueHandler = ViewModel.InitiateUpgradeProcessAsync;
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, continueHandler));
            builder.AddAttribute(13, "class", "btn btn-primary");
            builder.AddContent(14, "Continue");
            builder.CloseElement();

            builder.AddMarkupContent(15, "\r\n\t");
            // Closes the form-buttons div opened at sequence 7.
            builder.CloseElement();

            builder.AddMarkupContent(16, "\r\n");
            builder.CloseElement();
        }

        #endregion

        #region Lifecycle Methods

        /// <summary>
        /// Does no initialisation of its own; the view model arrives only through the parameter.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
        }

        #endregion
    }
}
