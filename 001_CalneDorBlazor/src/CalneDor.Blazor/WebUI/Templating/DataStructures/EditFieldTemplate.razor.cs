/*
 * Blazor component code that receives the template-management view model from its parent and does
 * no setup of its own.
 */
using System;
using System.Threading.Tasks;
using CalneDor.UIOrchestration.Templating.DataStructures;
using Microsoft.AspNetCore.Components;

namespace CalneDor.Blazor.WebUI.Components.Templating.DataStructures {
    public partial class EditFieldTemplate : ComponentBase {

        #region Properties

        #region ViewModel

        /// <summary>
        /// Starts as null until Blazor sets parameters, so it is only safe to read after that.
        /// </summary>
        [Parameter]
        public ManageDataStructureTemplatesViewModel ViewModel { get; set; } = null!;

        #endregion ViewModel

        #endregion Properties

        #region Lifecycle

        /// <summary>
        /// Only defers to the base lifecycle.
        /// </summary>
        protected override async Task OnInitializedAsync( ) {
            await base.OnInitializedAsync();
        }

        #endregion Lifecycle

    }
}
