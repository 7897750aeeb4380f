/*
 * Tracks a two-step choice of one potential risk and then its mitigations. InitialiseAsync shows
 * SelectRisk, and choosing a risk id of zero or more opens SelectMitigations. The chosen
 * mitigation ids are copied in from outside by SelectedPotentialMitigationsChanged.
 */
namespace CalneDor.UIOrchestration.Design
{
    public class SelectPotentialRiskAndMitigationsViewModel
    {
        private readonly INavigator _navigator;

        public List<int> SelectedPotentialMitigationIds { get; private set; } = new();

        public SelectPotentialRiskAndMitigationsViewModel(INavigator navigator)
        {
            _navigator = navigator;
        }

        public Action? OnViewChanged { get; set; }

        public Action? OnSelectionChanged { get; set; }

        public bool IsLoaded => CurrentView != AvailableViews.Loading;

        /// <summary>
        /// True only in SelectMitigations, which is reached only after a risk id above -1 has been
        /// chosen.
        /// </summary>
        public bool CanSelectMitigations => CurrentView == AvailableViews.SelectMitigations;

        public AvailableViews CurrentView { get; private set; }

        public int SelectedPotentialRiskId { get; private set; }

        public Task InitialiseAsync()
        {
            ChangeView(AvailableViews.SelectRisk);
            return Task.CompletedTask;
        }

        public void SelectedPotentialRiskChanged(int selectedPotentialRiskId)
        {
            SelectedPotentialRiskId = selectedPotentialRiskId;

            // The old mitigation ids are cleared for any new value, but only ids above -1 change
            // the view. Passing -1 stores it and empties the list while CurrentView stays as it
            // was.
            SelectedPotentialMitigationIds.Clear();
            if (selectedPotentialRiskId > -1)
                ChangeView(AvailableViews.SelectMitigations);
        }

        public void SelectedPotentialMitigationsChanged(IList<int> selectedPotentialMitigationIds)
        {
            // Replaces the contents rather than merging, so the list matches the last list passed
            // in, duplicates included.
            SelectedPotentialMitigationIds.Clear();
            SelectedPotentialMitigationIds.AddRange(selectedPotentialMitigationIds);
        }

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
            SelectRisk,
            SelectMitigations
        }
    }
}
