/*
 * Partial component class that receives its view model from the parent component and adds no
 * initialization logic beyond the base.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using CalneDor.UIOrchestration.Design;

namespace CalneDor.Blazor.WebUI.Components.Design
{
    public partial class EditDesignVersionStatusProgress
    {
        /// <summary>
        /// The parent assigns this whenever it passes parameters, so the value can change after
        /// initialization runs.
        /// </summary>
        [Parameter]
        public ManageDesignVersionStatusesViewModel ViewModel { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
        }
        
    }
}
