/*
 * Builds the ordered list of upgrades that still need applying by comparing every available
 * upgrade with upgrade history. Fetching runs through the data portal with both repositories
 * injected. Each remaining DTO becomes a read-only RequiredUpgradeInfo child.
 */
using System;
using Csla;
using System.Linq;
using System.Threading.Tasks;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Initialisation.DataAccess;

namespace CalneDor.Core.Initialisation
{
    [Serializable]
    public class RequiredUpgradeList : ReadOnlyListBase<RequiredUpgradeList, RequiredUpgradeInfo>
    {
        #region Constructor

        private RequiredUpgradeList() { }

        #endregion
        #region Factory Methods

        public static async Task<RequiredUpgradeList> GetRequiredUpgradeListAsync()
        {
            return await DataPortal.FetchAsync<RequiredUpgradeList>();
        }

        #endregion
        #region Authorisation

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            // Requires the Users role.
            BusinessRules.AddRule(typeof(RequiredUpgradeList),
                new IsInRole(AuthorizationActions.ExecuteMethod, "Users"));
        }

        #endregion
        #region Data Access

        [Fetch]
        private async Task DataPortal_Fetch([Inject] IUpgradeHistoryRepository historyRepository,
            [Inject] IAvailableUpgradeRepository availableUpgradeRepository)
        {
            if (historyRepository == null)
            {
                throw new ArgumentNullException(nameof(historyRepository));
            }

            if (availableUpgradeRepository == null)
            {
                throw new ArgumentNullException(nameof(availableUpgradeRepository));
            }

            // An upgrade is excluded only when some history row has the same reference, compared
            // case-sensitively with Equals, and a Success outcome; failed attempts leave it in the
            // list. Example: available A (Sequence 2), B (1) and C (3), with history A Success and
            // C Failure, gives B then C.
            var histories = await historyRepository.FetchListAsync();
            var upgradesToBePerformed = (await availableUpgradeRepository.FetchListAsync())
                .Where(u => !histories.Any(h => 
                    h.UpgradeReference.Equals(u.UpgradeReference) && h.UpgradeOutcome == UpgradeOutcomes.Success))
                .OrderBy(u => u.Sequence);

            await LoadObjects(upgradesToBePerformed);
        }

        private async Task LoadObjects(System.Collections.Generic.IEnumerable<AvailableUpgradeDTO> items)
        {
            // List-changed events are muted and the read-only flag is lifted only while adding;
            // both are then restored, so the finished list stays read-only.
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;

            foreach (var item in items)
            {
                // Each child is built through the data portal so that its FetchChild method runs.
                var upgradeInfo = await DataPortal.FetchChildAsync<RequiredUpgradeInfo>(item);
                Add(upgradeInfo);
            }

            IsReadOnly = true;
            RaiseListChangedEvents = raiseEvents;
        }
        #endregion
    }
}
