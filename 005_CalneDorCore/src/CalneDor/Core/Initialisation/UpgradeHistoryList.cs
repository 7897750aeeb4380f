/*
 * Loads every upgrade history record into a read-only list of UpgradeHistoryInfo children, in the
 * order the repository returns them. The factory fetches through the data portal, which injects
 * the history repository into DataPortal_Fetch.
 */
using System;
using System.Collections.Generic;
using Csla;
using System.Threading.Tasks;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Initialisation.DataAccess;

namespace CalneDor.Core.Initialisation
{
    [Serializable]
    public class UpgradeHistoryList : ReadOnlyListBase<UpgradeHistoryList,UpgradeHistoryInfo>
    {
        #region Constructor

        private UpgradeHistoryList() { }

        #endregion
        #region Factory Methods

        public static async Task<UpgradeHistoryList> GetUpgradeHistoryListAsync()
        {
            return await DataPortal.FetchAsync<UpgradeHistoryList>();
        }

        #endregion
        #region Authorisation

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            // Only members of the Users role may run this.
            BusinessRules.AddRule(typeof(UpgradeHistoryList),
                new IsInRole(AuthorizationActions.ExecuteMethod, "Users"));
        }

        #endregion
        #region Data Access

        [Fetch]
        private async Task DataPortal_Fetch([Inject]IUpgradeHistoryRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // An empty result yields an empty list.
            var items = await repository.FetchListAsync();

            await LoadObjects(items);
        }

        private async Task LoadObjects(IList<UpgradeHistoryDTO> items)
        {
            // Events are muted and the list is opened for writing only during the load; both
            // settings are then restored, so callers get a read-only list.
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;

            foreach (var item in items)
            {
                // Fetched through the data portal so the child's FetchChild method loads it.
                var upgradeInfo = await DataPortal.FetchChildAsync<UpgradeHistoryInfo>(item);
                Add(upgradeInfo);
            }

            IsReadOnly = true;
            RaiseListChangedEvents = raiseEvents;
        }
        #endregion
    }
}
