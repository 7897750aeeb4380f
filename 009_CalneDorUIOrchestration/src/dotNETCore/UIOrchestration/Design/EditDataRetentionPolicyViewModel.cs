/*
 * Runs the data retention policy step of the design wizard for the current design version.
 * InitialiseAsync loads the policy edit and sets IsLoaded once it is present. The back and next
 * handlers only remember a direction, which AcceptEditAsync consults after saving.
 * SaveAndCloseAsync requires a valid edit before saving and going home; Cancel goes home without
 * saving.
 */
using CalneDor.Core;
using CalneDor.Core.Design;
using System.Threading.Tasks;

namespace CalneDor.UIOrchestration.Design
{
    public class EditDataRetentionPolicyViewModel
    {
        private enum NavigationDirections : byte
        {
            Backwards = 1,
            Forwards = 2,
        }

        private readonly INavigator _navigator;
        private readonly DesignState _designState;
        /// <summary>
        /// Initial value Forwards means AcceptEditAsync continues to the process page unless
        /// BackClicked ran.
        /// </summary>
        private NavigationDirections _navigationDirection = NavigationDirections.Forwards;

        public EditDataRetentionPolicyViewModel(INavigator navigator, DesignState designState)
        {
            _navigator = navigator;
            _designState = designState;
        }

        public bool IsLoaded { get; set; }

        public DataRetentionPolicyEdit DataRetentionPolicyEdit { get; set; }

        public async Task InitialiseAsync()
        {
            DataRetentionPolicyEdit = await DataRetentionPolicyEdit_LoadAsync(_designState.DesignVersionId);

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
            await DataRetentionPolicyEdit_SaveAsync();

            // Only Forwards continues to the process page; Backwards returns to the categorisation
            // page.
            if (_navigationDirection == NavigationDirections.Forwards)
            {
                _navigator.NavigateTo("/design/process");
            }
            else
            {
                _navigator.NavigateTo("/design/categorisation");
            }
        }

        /// <summary>
        /// When IsValid is false, nothing is saved and no navigation happens.
        /// </summary>
        public async Task SaveAndCloseAsync()
        {
            if (!DataRetentionPolicyEdit.IsValid)
            {
                return;
            }

            await DataRetentionPolicyEdit_SaveAsync();

            _navigator.NavigateTo("/home");
        }

        public void Cancel()
        {
            _navigator.NavigateTo("/home");
        }

        #region DAO

        /// <summary>
        /// Protected virtual so a derived class can swap in its own loading and saving.
        /// </summary>
        protected virtual async Task<DataRetentionPolicyEdit> DataRetentionPolicyEdit_LoadAsync(int designVersionId)
        {
            return await DataRetentionPolicyEdit.GetDataRetentionPolicyEditAsync(designVersionId);
        }

        protected virtual async Task DataRetentionPolicyEdit_SaveAsync()
        {
            await DataRetentionPolicyEdit.SaveAndMergeAsync();
        }

        #endregion
    }
}
