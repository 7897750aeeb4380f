/*
 * Fetches all risk declarations of one design version as a read-only CSLA list. The static factory
 * sends a Criteria to the data portal, DataPortal_Fetch pulls the DTOs from the repository, and
 * LoadObjects turns each DTO into a RiskDeclarationInfo through a child fetch.
 */
using CalneDor.Core.Design.DataAccess;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace CalneDor.Core.Design
{
    [Serializable]
    public class RiskDeclarationList : ReadOnlyListBase<RiskDeclarationList, RiskDeclarationInfo>
    {
        #region Factory Methods

        private RiskDeclarationList()
        { /* Require use of factory methods */ }

        public static async Task<RiskDeclarationList> GetRiskDeclarationListAsync(int designVersionId)
        {
            return await DataPortal.FetchAsync<RiskDeclarationList>(new Criteria(designVersionId));
        }

        #endregion

        #region Business Rules

        /// <summary>
        /// Only members of the Users role may fetch the list, and no other action is granted here.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static new void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(RiskDeclarationList), new IsInRole(AuthorizationActions.GetObject, "Users"));
        }

        #endregion

        #region Data Access

        [Fetch]
        private async Task DataPortal_Fetch(Criteria criteria, [Inject] IRiskDeclarationRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var data = await repository.FetchListAsync(criteria.DesignVersionId);
            await LoadObjects(data);
        }

        /// <summary>
        /// The list is read-only, so IsReadOnly is lifted while children are added and set back
        /// afterwards. List-changed events are silenced during the load and then restored to their
        /// earlier setting, so listeners see no per-item events. Items keep the repository's order,
        /// and an empty input leaves an empty list.
        /// </summary>
        private async Task LoadObjects(IList<RiskDeclarationDTO> items)
        {
            bool raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;

            foreach (var item in items)
            {
                var child = await DataPortal.FetchChildAsync<RiskDeclarationInfo>(item);
                Add(child);
            }

            IsReadOnly = true;
            RaiseListChangedEvents = raiseEvents;
        }

        #endregion

        #region Criteria

        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            public Criteria(int designVersionId)
            {
                DesignVersionId = designVersionId;
            }
            private static readonly PropertyInfo<int> DesignVersionIdIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
            public int DesignVersionId
            {
                get { return ReadProperty(DesignVersionIdIdProperty); }
                private set { LoadProperty(DesignVersionIdIdProperty, value); }
            }
        }

        #endregion
    }
}
