/*
 * Holds the loaded potential-risk list and the chosen risk identifier for a selection view, and
 * tells a listener through OnSelectionChanged when the choice changes.
 */
using CalneDor.Core.Settings.PotentialRisks;

namespace CalneDor.UIOrchestration.Design
{
    public class SelectPotentialRiskViewModel
    {
        public Action? OnSelectionChanged { get; set; }

        public int SelectedPotentialRiskId { get; private set; }

        /// <summary>
        /// False until InitialiseAsync has stored a list.
        /// </summary>
        public bool IsLoaded => List != null;

        public PotentialRiskList List { get; private set; }

        public async Task InitialiseAsync()
        {
            List = await PotentialRiskList_LoadAsync();
            // Resets the selection to 0 without calling OnSelectionChanged.
            SelectedPotentialRiskId = 0;
        }

        public Task SelectPotentialRiskAsync(int potentialRiskId)
        {
            SelectedPotentialRiskId = potentialRiskId;
            // Runs synchronously and returns an already completed task; a null callback is
            // skipped.
            OnSelectionChanged?.Invoke();
            return Task.CompletedTask;
        }

        #region Virtual Methods (for unit test mocking etc)

        protected virtual Task<PotentialRiskList> PotentialRiskList_LoadAsync()
        {
            return PotentialRiskList.GetPotentialRiskListAsync();
        }

        #endregion
    }
}
