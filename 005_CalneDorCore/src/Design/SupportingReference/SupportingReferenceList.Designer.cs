using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Design.DataAccess;
using System.ComponentModel;
using Csla.Rules;
using Csla.Rules.CommonRules;

namespace CalneDor.Core.Design
{
    [Serializable]
    public class SupportingReferenceList : ReadOnlyListBase<SupportingReferenceList, SupportingReferenceInfo>
    {
        #region Factory Methods

        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            public Criteria(int designVersionId)
            {
                DesignVersionId = designVersionId;
            }

            public int DesignVersionId
            {
                get => ReadProperty(_designVersionIdProperty);
                private set => LoadProperty(_designVersionIdProperty, value);
            }

            private static readonly PropertyInfo<int> _designVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
        }

        private SupportingReferenceList()
        {
            /* Require use of factory methods */
        }
        /// <summary>
        /// Gets the list.
        /// </summary>
        /// <param name="designVersionId">Design Version Id of the supporting reference to fetch</param>
        public static async Task<SupportingReferenceList> GetSupportingReferenceListAsync(int designVersionId)
        {
            return await DataPortal.FetchAsync<SupportingReferenceList>(new Criteria(designVersionId));
        }
        #endregion

        #region Authorisation Rules

        /// <summary>
        /// Adds the object authorization rules.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(SupportingReferenceList), new IsInRole(AuthorizationActions.GetObject, "Users"));
        }
        #endregion

        #region Data Access

        [Fetch]
        private async Task DataPortal_Fetch(Criteria criteria, [Inject] ISupportingReferenceRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
            var data = await repository.FetchListAsync(criteria.DesignVersionId);
            await LoadObjects(data);
        }

        private async Task LoadObjects(IList<SupportingReferenceDTO> items)
        {
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            foreach (var item in items)
            {
                var child = await DataPortal.FetchChildAsync<SupportingReferenceInfo>(item);
                Add(child);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = raiseEvents;
        }
        #endregion
    }
}
