/*
 * Read-only list of the mitigations of one potential risk, fetched as a root object.
 * GetPotentialMitigationListAsync wraps the risk id in a Criteria, and the data portal routes that
 * to DataPortal_Fetch. DataPortal_Fetch asks the repository for the risk's DTOs and turns each one
 * into a PotentialMitigationInfo.
 */
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Settings.PotentialRisks.DataAccess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace CalneDor.Core.Settings.PotentialRisks
{
    [Serializable]
    public class PotentialMitigationList : ReadOnlyListBase<PotentialMitigationList, PotentialMitigationInfo>
    {
        #region Factory Methods

        private PotentialMitigationList()
        { /* Require use of factory methods */ }

        public static async Task<PotentialMitigationList> GetPotentialMitigationListAsync(int potentialRiskId)
        {
            return await DataPortal.FetchAsync<PotentialMitigationList>(new Criteria(potentialRiskId));
        }

        #endregion

        #region Authorization Rules
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            // Registers a rule for the whole type so that the EditObject check passes only for
            // users in the Users role.
            BusinessRules.AddRule(typeof(PotentialMitigationList), new IsInRole(AuthorizationActions.EditObject, "Users"));
        }

        #endregion

        #region Data Access

        /// <summary>
        /// Serializable criteria that carries the risk id across the data portal to
        /// DataPortal_Fetch.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            private static readonly PropertyInfo<int> _potentialRiskIdProperty = RegisterProperty<int>(nameof(PotentialRiskId));

            public int PotentialRiskId
            {
                get { return ReadProperty(_potentialRiskIdProperty); }
                private set { LoadProperty(_potentialRiskIdProperty, value); }
            }

            public Criteria(int potentialRiskId)
            {
                PotentialRiskId = potentialRiskId;
            }
        }

        [Fetch]
        private async Task DataPortal_Fetch(Criteria criteria, [Inject] IPotentialMitigationRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // An empty result from the repository leaves the list empty rather than failing.
            var items = await repository.FetchListAsync(criteria.PotentialRiskId);
            await LoadObjects(items);

        }

        private async Task LoadObjects(IList<PotentialMitigationDTO> items)
        {
            bool raiseEvents = this.RaiseListChangedEvents;
            RaiseListChangedEvents = false;

            // The list is read-only to callers, so Add would be refused. It is opened only while
            // loading and closed again before events are switched back on.
            IsReadOnly = false;

            foreach (var itemDto in items)
            {
                var potentialMitigation = await DataPortal.FetchChildAsync<PotentialMitigationInfo>(itemDto);
                this.Add(potentialMitigation);
            }

            IsReadOnly = true;

            RaiseListChangedEvents = raiseEvents;
        }
        #endregion
    }
}
