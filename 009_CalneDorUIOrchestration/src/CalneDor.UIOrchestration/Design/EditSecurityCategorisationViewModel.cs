/*
 * Loads the security categorisation edit for the current design version, saves it, and sends the
 * user forward to retention or back to risks. BackClicked and NextClicked only record a direction
 * in a private field, and AcceptEditAsync reads that field after saving, so the view must call one
 * of them before accepting. If neither is called, the direction stays Forwards. SaveAndCloseAsync
 * skips the save for an invalid edit, and Cancel leaves without saving.
 */
using CalneDor.Core.Design;
using System;

namespace CalneDor.UIOrchestration.Design
{
    public class EditSecurityCategorisationViewModel
    {
        private readonly INavigator _navigator;
        private readonly DesignState _designState;
        private NavigationDirections _navigationDirection = NavigationDirections.Forwards;

        public EditSecurityCategorisationViewModel(INavigator navigator, DesignState designState)
        {
            _navigator = navigator;
            _designState = designState;
        }

        public bool IsLoaded { get; set; }

        public SecurityCategorisationEdit SecurityCategorisationEdit { get; set; }

        public async System.Threading.Tasks.Task InitialiseAsync()
        {
            this.SecurityCategorisationEdit = await this.SecurityCategorisationEdit_LoadAsync(_designState.DesignVersionId);
            this.IsLoaded = true;
        }

        public void BackClicked()
        {
            _navigationDirection = NavigationDirections.Backwards;
        }

        public void NextClicked()
        {
            _navigationDirection = NavigationDirections.Forwards;
        }


        /// <summary>
        /// The save is awaited before navigating, so the page changes only after SaveAndMergeAsync
        /// completes; if the save throws, the exception propagates and no navigation happens.
        /// </summary>
        public async System.Threading.Tasks.Task AcceptEditAsync()
        {
            await SecurityCategorisationEdit_SaveAsync();

            if (_navigationDirection == NavigationDirections.Forwards)
            {
                _navigator.NavigateTo("/design/retention");
                return;
            }

            _navigator.NavigateTo("/design/risks");

        }

        public async System.Threading.Tasks.Task SaveAndCloseAsync()
        {
            if (!this.SecurityCategorisationEdit.IsValid)
            {
                return;
            }
            
            await SecurityCategorisationEdit_SaveAsync();

            _navigator.NavigateTo("/home");
        }

        public void Cancel()
        {
            _navigator.NavigateTo("/home");
        }

        protected virtual async System.Threading.Tasks.Task<SecurityCategorisationEdit> SecurityCategorisationEdit_LoadAsync(int designVersionId)
        {
            return await SecurityCategorisationEdit.GetSecurityCategorisationEditAsync(designVersionId);
        }

        protected virtual async System.Threading.Tasks.Task SecurityCategorisationEdit_SaveAsync()
        {
            await this.SecurityCategorisationEdit.SaveAndMergeAsync();
        }

        /// <summary>
        /// These values are compared only through the private field, so their numbers need only be
        /// distinct.
        /// </summary>
        private enum NavigationDirections : byte
        {
            Backwards = 1,
            Forwards = 2,
        }
    }
}
