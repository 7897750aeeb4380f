/*
 * Hosts the open-design page. It shows the selection criteria view, and when a design version is
 * chosen it copies that choice into DesignState and navigates to the requirements page.
 * OpenDesignVersionAsync and CancelAsync return tasks, so their signatures match the Func
 * callbacks on SelectDesignVersionViewModel.
 */
namespace CalneDor.UIOrchestration.Design
{
    public class OpenDesignViewModel
    {
        private readonly INavigator _navigator;
        private readonly DesignState _designState;

        public OpenDesignViewModel(
            INavigator navigator,
            DesignState designState)
        {
            _navigator = navigator;
            _designState = designState;
        }

        public Action? OnViewChanged { get; set; }

        public AvailableViews CurrentView { get; set; }

        private int _designId { get; set; }

        public Task InitialiseAsync()
        {
            ChangeView(AvailableViews.SelectCriteria);
            return Task.CompletedTask;
        }

        public Task OpenDesignVersionAsync(
            SelectedDesignVersionEventArgs e)
        {
            // DesignState holds the new version before NavigateTo runs.
            SetDesignState(e);
            _navigator.NavigateTo("/design/requirements");
            return Task.CompletedTask;
        }

        public Task CancelAsync()
        {
            _navigator.NavigateTo("/home");
            return Task.CompletedTask;
        }

        #region Helper Methods

        private void ChangeView(AvailableViews newMode)
        {
            CurrentView = newMode;
            OnViewChanged?.Invoke();
        }

        /// <summary>
        /// Copies all four fields. The names come from the event args and are empty strings when
        /// the picker found no match in its loaded lists.
        /// </summary>
        private void SetDesignState(SelectedDesignVersionEventArgs e)
        {
            _designState.DesignId = e.DesignId;
            _designState.DesignVersionId = e.DesignVersionId;
            _designState.DesignName = e.DesignName;
            _designState.DisplayVersion = e.DisplayVersion;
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
