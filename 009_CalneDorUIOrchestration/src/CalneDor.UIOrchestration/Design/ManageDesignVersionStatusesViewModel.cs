/*
 * Drives a settings screen for design version statuses as a small state machine. InitialiseAsync
 * loads the list, the Begin methods load or create one status as Model, and AcceptModelEditAsync
 * or CancelModelEdit go back to the list. While a status is open, its
 * DesignVersionStatusProgressEdits children are edited one at a time through ChildModel.
 * NewChildAdded records whether that child was just added, which decides how accept and cancel
 * keep or undo it. Every view switch goes through ChangeView, which raises OnViewChanged.
 */
using System.ComponentModel.DataAnnotations;
using Csla;
using CalneDor.Core.Design;

namespace CalneDor.UIOrchestration.Design
{
    public class ManageDesignVersionStatusesViewModel
    {
        private readonly INavigator _navigator;

        public ManageDesignVersionStatusesViewModel(
            INavigator navigator)
        {
            _navigator = navigator;
        }

        public Action? OnViewChanged { get; set; }

        /// <summary>
        /// CurrentView starts at the enum default, Loading, so this is false until InitialiseAsync
        /// finishes. It drops back to false while the list reloads after a save or delete.
        /// </summary>
        public bool IsLoaded => CurrentView != AvailableViews.Loading;

        public AvailableViews CurrentView { get; private set; }

        public DesignVersionStatusList List { get; private set; }

        public DesignVersionStatusEdit Model { get; private set; }

        public DesignVersionStatusProgressEdit ChildModel { get; private set; }

        /// <summary>
        /// True only between AddChild and the matching accept or cancel. An added child has no
        /// BeginEdit snapshot, so cancelling it must remove it from the collection rather than undo
        /// it.
        /// </summary>
        public bool NewChildAdded { get; private set; }

        #region Action Methods

        public async Task InitialiseAsync()
        {
            List = await DesignVersionStatusList_LoadAsync();
            ChangeView(AvailableViews.List);
        }

        public async Task BeginAddModelAsync()
        {
            Model = await DesignVersionStatusEdit_CreateAsync();
            ChangeView(AvailableViews.EditModel);
        }

        public async Task BeginEditModelAsync(short designVersionStatusId)
        {
            Model = await DesignVersionStatusEdit_LoadAsync(designVersionStatusId);
            ChangeView(AvailableViews.EditModel);
        }

        public async Task AcceptModelEditAsync()
        {
            // If the save throws, the exception leaves before Model is cleared and before any view
            // change, so the edit screen stays on the unsaved model.
            await Model.SaveAndMergeAsync();
            Model = null;

            // Switching to Loading before the reload makes IsLoaded false while the fresh list is
            // fetched.
            ChangeView(AvailableViews.Loading);
            List = await DesignVersionStatusList_LoadAsync();
            ChangeView(AvailableViews.List);
        }

        public void CancelModelEdit()
        {
            Model = null;
            ChangeView(AvailableViews.List);
        }

        public async Task DeleteModelAsync(short designVersionStatusId)
        {
            await DesignVersionStatusEdit_DeleteAsync(designVersionStatusId);

            ChangeView(AvailableViews.Loading);
            List = await DesignVersionStatusList_LoadAsync();
            ChangeView(AvailableViews.List);
        }

        public void AddChild()
        {
            // AddNew puts the child into the parent's collection at once, so it is already part of
            // Model before the user accepts it.
            ChildModel = Model.DesignVersionStatusProgressEdits.AddNew();
            NewChildAdded = true;
            ChangeView(AvailableViews.EditChild);
        }

        public void EditChild(DesignVersionStatusProgressEdit child)
        {
            ChildModel = child;
            // Takes a CSLA undo snapshot of the existing child. AcceptChildEdit commits it with
            // ApplyEdit and CancelChildEdit rolls it back with CancelEdit.
            child.BeginEdit();
            NewChildAdded = false;
            ChangeView(AvailableViews.EditChild);
        }

        /// <summary>
        /// Removes the child straight from the parent collection and leaves CurrentView as it was.
        /// </summary>
        public void DeleteChild(DesignVersionStatusProgressEdit child)
        {
            Model.DesignVersionStatusProgressEdits.Remove(child);
            NewChildAdded = false;
        }

        public void AcceptChildEdit()
        {
            // Only an existing child has a snapshot from EditChild to commit. A newly added child
            // is already in the collection and needs nothing more.
            if (!NewChildAdded)
                ChildModel.ApplyEdit();

            ChildModel = null;
            NewChildAdded = false;
            ChangeView(AvailableViews.EditModel);
        }

        public void CancelChildEdit()
        {
            // Undo depends on where the child came from: a new child is taken back out of the
            // collection, and an existing one is restored from its snapshot.
            if (NewChildAdded)
                Model.DesignVersionStatusProgressEdits.Remove(ChildModel);
            else
                ChildModel.CancelEdit();

            ChildModel = null;
            NewChildAdded = false;
            ChangeView(AvailableViews.EditModel);
        }

        /// <summary>
        /// Cancel the whole thing and return to the settings page
        /// </summary>
        public void CancelList()
        {
            _navigator.NavigateTo("/settings");
        }

        #endregion

        #region Virtual Methods (for unit test mocking etc)

        /// <summary>
        /// These protected virtual methods wrap the static factory calls, so a subclass can supply
        /// its own lists and models.
        /// </summary>
        protected virtual Task<DesignVersionStatusList> DesignVersionStatusList_LoadAsync()
        {
            return DesignVersionStatusList.GetDesignVersionStatusListAsync();
        }

        protected virtual async Task<DesignVersionStatusEdit> DesignVersionStatusEdit_CreateAsync()
        {
            return await DesignVersionStatusEdit.NewDesignVersionStatusEditAsync();
        }

        protected virtual async Task<DesignVersionStatusEdit> DesignVersionStatusEdit_LoadAsync(
            short designVersionStatusId)
        {
            return await DesignVersionStatusEdit.GetDesignVersionStatusEditAsync(designVersionStatusId);
        }

        protected virtual async Task DesignVersionStatusEdit_DeleteAsync(
            short designVersionStatusId)
        {
            await DesignVersionStatusEdit.DeleteDesignVersionStatusEditAsync(designVersionStatusId);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Sets the view before raising OnViewChanged, so the handler reads the new CurrentView.
        /// </summary>
        private void ChangeView(AvailableViews newMode)
        {
            CurrentView = newMode;
            OnViewChanged?.Invoke();
        }

        #endregion

        public enum AvailableViews : byte
        {
            Loading,
            List,
            EditModel,
            EditChild
        }

    }
}
