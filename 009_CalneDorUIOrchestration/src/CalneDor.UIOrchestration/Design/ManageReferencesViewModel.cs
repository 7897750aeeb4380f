/*
 * Runs the supporting-references step of the design wizard for the design version held in
 * DesignState. It lists the references for DesignVersionId and opens one as Model for adding or
 * editing. After a save or delete it reloads the whole list. Back and Next move to the
 * neighbouring wizard pages, and Cancel goes home. Views change only through ChangeView, which
 * raises OnViewChanged.
 */
using CalneDor.Core.Design;

namespace CalneDor.UIOrchestration.Design
{
    public class ManageReferencesViewModel
    {
        private readonly INavigator _navigator;
        /// <summary>
        /// DesignVersionId is read from here at each call rather than copied in the constructor, so
        /// every load and create uses the value current at that moment.
        /// </summary>
        private readonly DesignState _designState;

        public ManageReferencesViewModel(
            INavigator navigator,
            DesignState designState)
        {
            _navigator = navigator;
            _designState = designState;
        }

        public Action? OnViewChanged { get; set; }

        /// <summary>
        /// Starts as Loading, the enum default, until InitialiseAsync has loaded the list. The
        /// reloads after a save or delete go straight back to ListReferences without passing
        /// through Loading.
        /// </summary>
        public AvailableViews CurrentView { get; private set; }

        public SupportingReferenceEdit Model { get; private set; }

        public SupportingReferenceList List { get; private set; }
        
        public async Task InitialiseAsync()
        {
            List = await SupportingReferenceList_LoadAsync(_designState.DesignVersionId);
            ChangeView(AvailableViews.ListReferences);
        }

        public async Task AddReferenceAsync()
        {
            // A new reference is created against the current design version, so it belongs to that
            // version from the start.
            Model = await SupportingReferenceEdit_CreateAsync(_designState.DesignVersionId);
            ChangeView(AvailableViews.EditReference);
        }

        public async Task EditReferenceAsync(int supportingReferenceId)
        {
            Model = await SupportingReferenceEdit_LoadAsync(supportingReferenceId);
            ChangeView(AvailableViews.EditReference);
        }

        public async Task DeleteReferenceAsync(int supportingReferenceId)
        {
            await SupportingReferenceEdit_DeleteAsync(supportingReferenceId);
            // The list is fetched again rather than patched in place, and the fetch starts only
            // after the awaited delete has finished.
            List = await SupportingReferenceList_LoadAsync(_designState.DesignVersionId);
            ChangeView(AvailableViews.ListReferences);
        }

        public async Task AcceptEditAsync()
        {
            // If the save throws, the reload and view change are skipped and the edit view stays
            // up.
            await SupportingReferenceEdit_SaveAsync();
            List = await SupportingReferenceList_LoadAsync(_designState.DesignVersionId);
            ChangeView(AvailableViews.ListReferences);
        }

        public void CancelEdit()
        {
            Model = null;
            ChangeView(AvailableViews.ListReferences);
        }

        /// <summary>
        /// NavigateTo is called synchronously, and a completed task is returned so callers can
        /// await this like the other actions.
        /// </summary>
        public Task Back()
        {
            _navigator.NavigateTo("/design/artefacts");
            return Task.CompletedTask;
        }

        public Task Next()
        {
            _navigator.NavigateTo("/design/authentication");
            return Task.CompletedTask;
        }

        public void Cancel()
        {
            _navigator.NavigateTo("/home");
        }

        #region Virtual Methods (for unit test mocking etc)

        /// <summary>
        /// These protected virtual methods wrap the static factory calls, so a subclass can replace
        /// loading, creating, saving and deleting.
        /// </summary>
        protected virtual async Task<SupportingReferenceList> SupportingReferenceList_LoadAsync(
            int designVersionId)
        {
            return await SupportingReferenceList.GetSupportingReferenceListAsync(designVersionId);
        }

        protected virtual async Task<SupportingReferenceEdit> SupportingReferenceEdit_CreateAsync(
            int designVersionId)
        {
            return await SupportingReferenceEdit.NewSupportingReferenceEditAsync(designVersionId);
        }

        protected virtual async Task<SupportingReferenceEdit> SupportingReferenceEdit_LoadAsync(
            int supportingReferenceId)
        {
            return await SupportingReferenceEdit.GetSupportingReferenceEditAsync(supportingReferenceId);
        }

        /// <summary>
        /// Saves the current Model, so AddReferenceAsync or EditReferenceAsync must have set one
        /// first.
        /// </summary>
        protected virtual async Task SupportingReferenceEdit_SaveAsync()
        {
            await Model.SaveAndMergeAsync();
        }

        protected virtual async Task SupportingReferenceEdit_DeleteAsync(
            int supportingReferenceId)
        {
            await SupportingReferenceEdit.DeleteSupportingReferenceEditAsync(supportingReferenceId);
        }

        #endregion

        #region Helper Methods

        private void ChangeView(AvailableViews newMode)
        {
            CurrentView = newMode;
            OnViewChanged?.Invoke();
        }

        #endregion

        public enum AvailableViews : byte
        {
            Loading,
            ListReferences,
            EditReference
        }
    }
}
