/*
 * Drives a reusable design-version picker in three steps. InitialiseAsync shows the criteria view,
 * ListDesignsAsync loads designs for SystemId and DesignVersionStatusId, and SelectDesignAsync
 * loads that design's versions filtered by the same status. The final choice is not acted on here.
 * SelectDesignVersionAsync packs it into SelectedDesignVersionEventArgs for the
 * OnDesignVersionSelected callback, and CancelAsync calls OnSelectionCancelled; each is awaited
 * only if it is set.
 */
using CalneDor.Core.Design;

namespace CalneDor.UIOrchestration.Design
{
    public class SelectDesignVersionViewModel
    {
        public Action? OnViewChanged { get; set; }

        public AvailableViews CurrentView { get; set; }

        public Func<SelectedDesignVersionEventArgs, Task>? OnDesignVersionSelected { get; set; }

        public Func<Task>? OnSelectionCancelled { get; set; }

        /// <summary>
        /// Both filter values are read at call time, so they must be set before ListDesignsAsync.
        /// DesignVersionStatusId also filters the version list.
        /// </summary>
        public int SystemId { get; set; }

        public short DesignVersionStatusId { get; set; }

        public DesignList Designs { get; set; }

        public DesignVersionList DesignVersions { get; set; }

        /// <summary>
        /// Remembered by SelectDesignAsync and reused when a version is chosen. It is 0 until
        /// SelectDesignAsync has run.
        /// </summary>
        private int _designId { get; set; }

        public Task InitialiseAsync()
        {
            ChangeView(AvailableViews.SelectCriteria);
            return Task.CompletedTask;
        }

        public async Task ListDesignsAsync()
        {
            Designs = await DesignList_LoadAsync(SystemId, DesignVersionStatusId);
            ChangeView(AvailableViews.ListDesigns);
        }

        public async Task SelectDesignAsync(int designId)
        {
            _designId = designId;
            DesignVersions = await DesignVersionList_LoadAsync(_designId, DesignVersionStatusId);
            ChangeView(AvailableViews.ListDesignVersions);
        }

        public async Task SelectDesignVersionAsync(int designVersionId)
        {
            // With no handler attached, the selection is dropped without any effect.
            if (OnDesignVersionSelected != null)
                await OnDesignVersionSelected.Invoke(GetSelectedDesignVersionEventArgs(_designId, designVersionId));
        }

        public async Task CancelAsync()
        {
            if (OnSelectionCancelled != null)
                await OnSelectionCancelled.Invoke();
        }

       /// <summary>
       /// These protected virtual methods wrap the static list loads, so a subclass can supply its
       /// own data.
       /// </summary>
       protected virtual async Task<DesignList> DesignList_LoadAsync(int systemId, short designVersionStatusId)
        {
            return await DesignList.GetDesignListAsync(systemId, designVersionStatusId);
        }

        protected virtual async Task<DesignVersionList> DesignVersionList_LoadAsync(int designId, short designVersionStatusId)
        {
            return await DesignVersionList.GetDesignVersionListAsync(designId, designVersionStatusId);
        }

        #region Helper Methods

        private void ChangeView(AvailableViews newMode)
        {
            CurrentView = newMode;
            OnViewChanged?.Invoke();
        }

        private SelectedDesignVersionEventArgs GetSelectedDesignVersionEventArgs(int designId, int designVersionId)
        {
            string designName = string.Empty;
            string displayVersion = string.Empty;

            // Looks names up in the lists already loaded instead of fetching again. If a list is
            // null or has no matching id, the name stays an empty string. For example, choosing
            // version 12 when DesignVersions has no id 12 gives an empty DisplayVersion.
            var designWithName = Designs
                ?.FirstOrDefault(d => d.DesignId == designId);
            if (designWithName != null)
                designName = designWithName.DesignName;

            var designVersionWithVersion = DesignVersions
                ?.FirstOrDefault(v => v.DesignVersionId == designVersionId);
            if (designVersionWithVersion != null)
                displayVersion = designVersionWithVersion.DisplayVersion;

            return new SelectedDesignVersionEventArgs(
                designId, designVersionId, designName, displayVersion);
        }

        #endregion

        public enum AvailableViews : byte
        {
            Loading,
            SelectCriteria,
            ListDesigns,
            ListDesignVersions
        }
    }
}
