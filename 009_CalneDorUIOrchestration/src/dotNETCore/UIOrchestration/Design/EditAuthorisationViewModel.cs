/*
 * Runs the authorisation step of the design wizard for the current design version. The edit is
 * loaded by InitialiseAsync, which then marks the page loaded. The back and next handlers just
 * store a direction, and after saving, AcceptEditAsync uses it to return to authentication or
 * continue to risks. SaveAndCloseAsync saves only a valid edit and then goes home, while Cancel
 * goes home with no save.
 */
using CalneDor.Core;
using CalneDor.Core.Design;
using System.Threading.Tasks;

namespace CalneDor.UIOrchestration.Design
{
    public class EditAuthorisationViewModel
    {
        private enum NavigationDirections : byte
        {
            Backwards = 1,
            Forwards = 2,
        }

        private readonly INavigator _navigator;
        private readonly DesignState _designState;
        /// <summary>
        /// Defaults to Forwards, so a save with no prior click handler continues to the risks page.
        /// </summary>
        private NavigationDirections _navigationDirection = NavigationDirections.Forwards;

        public EditAuthorisationViewModel(INavigator navigator, DesignState designState)
        {
            _navigator = navigator;
            _designState = designState;
        }

        public bool IsLoaded { get; set; }

        public AuthorisationEdit AuthorisationEdit { get; set; }

        public async Task InitialiseAsync()
        {
            AuthorisationEdit = await AuthorisationEdit_LoadAsync(_designState.DesignVersionId);

            IsLoaded = true;
        }

        public void BackClicked()
        {
            _navigationDirection = NavigationDirections.Backwards;
        }

        public void NextClicked()
        {
            _navigationDirection = NavigationDirections.Forwards;
        }

        public async Task AcceptEditAsync()
        {
            await AuthorisationEdit_SaveAsync();

            if (_navigationDirection == NavigationDirections.Backwards)
            {
                _navigator.NavigateTo("/design/authentication");
            }
            else
            {
                _navigator.NavigateTo("/design/risks");
            }
        }

        /// <summary>
        /// If the edit is not valid, the method stops here: nothing is saved and the page stays
        /// open.
        /// </summary>
        public async Task SaveAndCloseAsync()
        {
            if (!AuthorisationEdit.IsValid)
            {
                return;
            }

            await AuthorisationEdit_SaveAsync();

            _navigator.NavigateTo("/home");
        }

        public void Cancel()
        {
            _navigator.NavigateTo("/home");
        }

        #region DAO

        /// <summary>
        /// Protected virtual, letting a derived class supply its own load and save.
        /// </summary>
        protected virtual async Task<AuthorisationEdit> AuthorisationEdit_LoadAsync(int designVersionId)
        {
            return await AuthorisationEdit.GetAuthorisationEditAsync(designVersionId);
        }

        protected virtual async Task AuthorisationEdit_SaveAsync()
        {
            await AuthorisationEdit.SaveAndMergeAsync();
        }

        #endregion
    }
}
