/*
 * Runs the page that starts either a new design or a new version from an existing design version.
 * The user first selects a version, whose identity is written into DesignState. From that state
 * the view model prepares both a DesignEdit and version creation parameters, then shows
 * SelectCriteria. CloneType decides which path the page calls: CreateDesignAsync saves the
 * prepared design, while CreateDesignVersionAsync adds a version to the selected design. Each path
 * updates DesignState before opening the requirements page.
 */
using CalneDor.Core.Design;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;

namespace CalneDor.UIOrchestration.Design
{
    public class CloneDesignVersionViewModel
    {
        public enum AvailableViews : byte
        {
            Loading,
            SelectDesignVersion,
            SelectCriteria,
        }

        /// <summary>
        /// NotSelected is value 0, so CloneType starts unselected until OnCloneTypeChange parses a
        /// choice.
        /// </summary>
        public enum CloneTypes : byte
        {
            NotSelected,
            Design,
            DesignVersion,
        }

        private readonly INavigator _navigator;
        private readonly DesignState _designState;

        public CloneDesignVersionViewModel(INavigator navigator, DesignState designState)
        {
            _navigator = navigator;
            _designState = designState;
        }

        public System.Action OnViewChanged { get; set; }

        public AvailableViews CurrentView { get; set; }

        public CloneTypes CloneType { get; set; }

        public DesignEdit DesignParams { get; private set; }

        public DesignVersionCreationParameters VersionParams { get; private set; }

        public Task InitialiseAsync()
        {
            ChangeView(AvailableViews.SelectDesignVersion);

            return Task.CompletedTask;
        }

        /// <summary>
        /// DesignState is set first because both parameter objects are built from its IDs.
        /// </summary>
        public async Task OnDesignVersionSelected(SelectedDesignVersionEventArgs e)
        {
            SetDesignState(e);

            DesignParams = await DesignEdit_CreateAsync(_designState.DesignVersionId);
            VersionParams = new DesignVersionCreationParameters(_designState.DesignId, _designState.DesignVersionId);

            ChangeView(AvailableViews.SelectCriteria);
        }

        public Task OnSelectionCancelled()
        {
            _navigator.NavigateTo("/home");

            return Task.CompletedTask;
        }

        /// <summary>
        /// Enum.TryParse accepts member names such as "Design" or "DesignVersion"; a value it
        /// cannot parse leaves CloneType as it was.
        /// </summary>
        public void OnCloneTypeChange(ChangeEventArgs e)
        {
            if (System.Enum.TryParse(e.Value.ToString(), out CloneTypes cloneType))
            {
                CloneType = cloneType;
            }
        }

        /// <summary>
        /// The state is taken from the saved DesignEdit, so the new design's ID and latest version
        /// ID replace the selected ones; the display version is set to "1.0" rather than read back.
        /// </summary>
        public async Task CreateDesignAsync()
        {
            DesignParams = await DesignEdit_SaveAsync();
            
            _designState.DesignId = DesignParams.DesignId;
            _designState.DesignName = DesignParams.DesignName;
            _designState.DesignVersionId = DesignParams.LatestDesignVersionId;
            _designState.DisplayVersion = "1.0";

            _navigator.NavigateTo("/design/requirements");
        }

        /// <summary>
        /// DesignId and DesignName stay as selected; only the version ID and display version change
        /// to the new version's.
        /// </summary>
        public async Task CreateDesignVersionAsync()
        {
            var versionedDesign = await DesignVersionEdit_CreateAsync(VersionParams);

            _designState.DesignVersionId = versionedDesign.DesignVersionId;
            _designState.DisplayVersion = versionedDesign.DisplayVersion;

            _navigator.NavigateTo("/design/requirements");
        }

        public void Cancel()
        {
            _navigator.NavigateTo("/home");
        }

        #region Helper methods

        private void ChangeView(AvailableViews newMode)
        {
            CurrentView = newMode;
            OnViewChanged?.Invoke();
        }

        private void SetDesignState(SelectedDesignVersionEventArgs e)
        {
            _designState.DesignId = e.DesignId;
            _designState.DesignVersionId = e.DesignVersionId;
            _designState.DesignName = e.DesignName;
            _designState.DisplayVersion = e.DisplayVersion;
        }

        #endregion

        #region DAO

        protected virtual async Task<DesignEdit> DesignEdit_CreateAsync(int designVersionId)
        {
            return await DesignEdit.NewDesignEditAsync(designVersionId);
        }

        /// <summary>
        /// Works in two steps: create the version from the parameters, then load its editable form
        /// from the returned value.
        /// </summary>
        protected virtual async Task<DesignVersionEdit> DesignVersionEdit_CreateAsync(DesignVersionCreationParameters creationParameters)
        {
            var newDesignVersion = await DesignVersionCreator.CreateAsync(creationParameters);
            var newDesignVersionEdit = await DesignVersionEdit.GetDesignVersionEditAsync(newDesignVersion);

            return newDesignVersionEdit;
        }

        protected virtual async Task<DesignEdit> DesignEdit_SaveAsync()
        {
            return await DesignParams.SaveAsync();
        }

        #endregion
    }
}
