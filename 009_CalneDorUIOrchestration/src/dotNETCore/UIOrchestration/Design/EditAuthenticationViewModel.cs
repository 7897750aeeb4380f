/*
 * Runs the authentication step of the design wizard for the current design version.
 * InitialiseAsync loads the edit and then sets IsLoaded. BackClicked and NextClicked only record a
 * direction; AcceptEditAsync reads it after saving to go back to the references page or on to the
 * authorisation page. SaveAndCloseAsync saves only a valid edit and then goes home, and Cancel
 * goes home without saving.
 */
using CalneDor.Core;
using CalneDor.Core.Design;
using System.Threading.Tasks;

namespace CalneDor.UIOrchestration.Design
{
    public class EditAuthenticationViewModel
    {
        private enum NavigationDirections : byte
        {
            Backwards = 1,
            Forwards = 2,
        }

        private readonly INavigator _navigator;
        private readonly DesignState _designState;
        /// <summary>
        /// Starts as Forwards, so AcceptEditAsync moves on when neither click handler has run.
        /// </summary>
        private NavigationDirections _navigationDirection = NavigationDirections.Forwards;

        public EditAuthenticationViewModel(INavigator navigator, DesignState designState)
        {
            _navigator = navigator;
            _designState = designState;
        }

        public bool IsLoaded { get; set; }

        public AuthenticationEdit AuthenticationEdit { get; set; }

        public async Task InitialiseAsync()
        {
            AuthenticationEdit = await AuthenticationEdit_LoadAsync(_designState.DesignVersionId);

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
            await AuthenticationEdit_SaveAsync();

            if (_navigationDirection == NavigationDirections.Backwards)
            {
                _navigator.NavigateTo("/design/references");
            }
            else
            {
                _navigator.NavigateTo("/design/authorisation");
            }
        }

        /// <summary>
        /// An invalid edit returns without saving or navigating, leaving the page as it is.
        /// </summary>
        public async Task SaveAndCloseAsync()
        {
            if (!AuthenticationEdit.IsValid)
            {
                return;
            }

            await AuthenticationEdit_SaveAsync();
            _navigator.NavigateTo("/home");
        }

        public void Cancel()
        {
            _navigator.NavigateTo("/home");
        }

        #region DAO

        /// <summary>
        /// Protected virtual so a derived class can replace loading and saving.
        /// </summary>
        protected virtual async Task<AuthenticationEdit> AuthenticationEdit_LoadAsync(int designVersionId)
        {
            return await AuthenticationEdit.GetAuthenticationEditAsync(designVersionId);
        }

        protected virtual async Task AuthenticationEdit_SaveAsync()
        {
            await AuthenticationEdit.SaveAndMergeAsync();
        }

        #endregion
    }
}
