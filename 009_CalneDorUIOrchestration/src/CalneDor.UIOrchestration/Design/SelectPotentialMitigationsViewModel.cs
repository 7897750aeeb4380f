/*
 * Lets the user tick potential mitigations for one potential risk. The parent sets
 * PotentialRiskId, then OnParametersSetAsync loads that risk's mitigations and clears the
 * selection. Each tick toggles an id in SelectedPotentialMitigationIds and raises
 * SelectionChanged. CancelSelection empties the selection and raises SelectionCancelled.
 */
using CalneDor.Core.Settings.PotentialRisks;

namespace CalneDor.UIOrchestration.Design
{
    public class SelectPotentialMitigationsViewModel
    {
        private readonly INavigator _navigator;

        public List<int> SelectedPotentialMitigationIds { get; private set; } = new();

        public SelectPotentialMitigationsViewModel(INavigator navigator)
        {
            _navigator = navigator;
        }

        public Action? OnViewChanged { get; set; }

        public Action? SelectionChanged { get; set; }

        public Action? SelectionCancelled { get; set; }

        public bool IsLoaded => CurrentView != AvailableViews.Loading;

        public AvailableViews CurrentView { get; private set; }

        public int PotentialRiskId { get; set; }

        public PotentialMitigationList List { get; private set; }

        /// <summary>
        /// Does nothing, so CurrentView stays at Loading and IsLoaded is false until
        /// OnParametersSetAsync runs.
        /// </summary>
        public Task InitialiseAsync()
        {
            return Task.CompletedTask;
        }

        public async Task OnParametersSetAsync()
        {
            List = await PotentialMitigationList_LoadAsync(PotentialRiskId);

            // Every reload starts from an empty selection, so ids picked for a previous risk never
            // carry over.
            SelectedPotentialMitigationIds.Clear();
            ChangeView(AvailableViews.List);
          }

        public void SelectPotentialMitigation(int potentialMitigationId)
        {
            // Works as a toggle: selecting 7 on [3] gives [3, 7], and selecting 7 again gives [3].
            // An id is added only when it is absent, so this method never creates duplicates.
            if (SelectedPotentialMitigationIds.Contains(potentialMitigationId))
            {
                SelectedPotentialMitigationIds.Remove(potentialMitigationId);
                SelectionChanged?.Invoke();
            }
            else
            {
                SelectedPotentialMitigationIds.Add(potentialMitigationId);
                SelectionChanged?.Invoke();
            }
        }

        public void CancelSelection()
        {
            SelectedPotentialMitigationIds.Clear();
            SelectionCancelled?.Invoke();
        }

        public void CancelList()
        {
            _navigator.NavigateTo("/home");
        }

        #region Virtual Methods (for unit test mocking etc)

        /// <summary>
        /// This protected virtual method wraps the static list load, so a subclass can supply its
        /// own mitigations.
        /// </summary>
        protected virtual Task<PotentialMitigationList> PotentialMitigationList_LoadAsync(int potentialRiskId)
        {
            return PotentialMitigationList.GetPotentialMitigationListAsync(potentialRiskId);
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
            List,
            EditModel
        }
    }
}
