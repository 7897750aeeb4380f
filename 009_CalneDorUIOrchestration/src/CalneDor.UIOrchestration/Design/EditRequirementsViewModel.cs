/*
 * Loads the requirements edit object for the design version held in the shared DesignState. From
 * there the page can save and move on to the data structures step, save and return home, or leave
 * without saving. InitialiseAsync must finish before Next or SaveAndCloseAsync, because both use
 * RequirementEdit and it is null until the load completes.
 */
using CalneDor.Core.Design;
using System;

namespace CalneDor.UIOrchestration.Design
{
    public class EditRequirementsViewModel
    {
        private readonly INavigator _navigator;
        private readonly DesignState _designState;

        public EditRequirementsViewModel(INavigator navigator, DesignState designState)
        {
            _navigator = navigator;
            _designState = designState;
        }

        public bool IsLoaded { get; set; }

        public RequirementEdit RequirementEdit { get; private set; }

        public async System.Threading.Tasks.Task InitialiseAsync()
        {
            // IsLoaded is set only after the awaited load returns, so a view can keep the form
            // hidden until RequirementEdit has been assigned.
            this.RequirementEdit = await this.RequirementEdit_LoadAsync(_designState.DesignVersionId);
            this.IsLoaded = true;
        }

        public async System.Threading.Tasks.Task Next()
        {                 
            await RequirementEdit_SaveAsync();
            
            _navigator.NavigateTo("/design/datastructures");
        }

        public async System.Threading.Tasks.Task SaveAndCloseAsync()
        {
            // An invalid edit stays on the page: nothing is saved and no navigation happens.
            if (!this.RequirementEdit.IsValid)
            {
                return;
            }
            
            await RequirementEdit_SaveAsync();

            _navigator.NavigateTo("/home");
        }

        public void Cancel()
        {
            _navigator.NavigateTo("/home");
        }

        /// <summary>
        /// Virtual, so a derived class can supply the edit object without going through the static
        /// factory call.
        /// </summary>
        protected virtual async System.Threading.Tasks.Task<RequirementEdit> RequirementEdit_LoadAsync(int designVersionId)
        {
            return await RequirementEdit.GetRequirementEditAsync(designVersionId);
        }

        protected virtual async System.Threading.Tasks.Task RequirementEdit_SaveAsync()
        {
            await this.RequirementEdit.SaveAndMergeAsync();
        }
    }
}
