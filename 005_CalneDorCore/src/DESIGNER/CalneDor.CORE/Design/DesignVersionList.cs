/*
 * Loads the read-only list of versions for one design. A static factory puts the design id and a
 * status id into a private Criteria and sends it through DataPortal.FetchAsync. The data portal
 * then calls the fetch handler, which asks an injected IDesignVersionRepository for DTOs and turns
 * each one into a DesignVersionInfo child. Reading the list requires the "Users" role, through the
 * authorization rule registered here.
 */
namespace CalneDor.Core.Design
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using Csla;
    using Csla.Rules;
    using Csla.Rules.CommonRules;
    using CalneDor.Core.Design.DataAccess;

    [Serializable]
    public class DesignVersionList : ReadOnlyListBase<DesignVersionList, DesignVersionInfo>
    {
        #region Business Rules

        #endregion

        #region Constructor

        private DesignVersionList()
        { /* Require use of factory methods */ }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Génération d'une liste avec fetch des design versions
        /// </summary>
        /// <param name="designId"></param>
        /// <returns></returns>
        public static async Task<DesignVersionList> GetDesignVersionListAsync(int designId)
        {
            // The one-argument overload passes status id 0 on to the repository; what that value
            // selects is decided inside FetchListAsync.
            return await GetDesignVersionListAsync(designId, (short)0);
        }

        public static async Task<DesignVersionList> GetDesignVersionListAsync(int designId, short designVersionStatusId)
        {
            // Criteria is private, so these overloads are the only way to start this fetch from
            // outside the class.
            return await DataPortal.FetchAsync<DesignVersionList>(new Criteria(designId, designVersionStatusId));
        }

        #endregion

        #region Authorization Rules

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static new void AddObjectAuthorizationRules()
        {
            // Only a GetObject rule is added, so the fetch is refused for a user who is not in the
            // "Users" role.
            BusinessRules.AddRule(typeof(DesignVersionList), new IsInRole(AuthorizationActions.GetObject, "Users"));
        }

        #endregion

        #region Data Access - Read

        /// <summary>
        /// Chargement des PKs.
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="repository"></param>
        /// <returns></returns>
        [Fetch]
        private async Task DataPortal_Fetch(Criteria criteria, [Inject] IDesignVersionRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            //load DTO list
            var data = await repository.FetchListAsync(criteria.DesignId, criteria.DesignVersionStatusId);

            // The criteria reach the repository unchanged, and the DTOs are loaded in the order
            // the repository returned them.
            await LoadObjects(data);
        }

        /// <summary>
        /// Load collection from DTOs.
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        private async Task LoadObjects(IList<DesignVersionDTO> items)
        {
            // Saves the caller's event setting and turns list-changed events off, so adding many
            // children raises no notification per item; the saved value, not a fixed true, is put
            // back at the end.
            bool oldValue = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false; // required in order to populate the (readonly) children via child fetch operations.

            foreach (var item in items)
            {

                // Child object
                var child = await DataPortal.FetchChildAsync<DesignVersionInfo>(item);
                // Each child is fetched and awaited before the next one, so the list order matches
                // the DTO order; an empty DTO list leaves the collection empty.
                Add(child);
            }

            // Makes the list read-only again once loading is done, so callers cannot add or remove
            // items.
            IsReadOnly = true;
            RaiseListChangedEvents = oldValue;
        }

        #endregion

        #region Criteria

        /// <summary>
        /// Selection criterias.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            #region Properties

            /// <summary>
            /// The setters are private and use LoadProperty, so both values are fixed by the
            /// constructor.
            /// </summary>
            public int DesignId
            {
                get { return ReadProperty(_designIdProperty); }
                private set { LoadProperty(_designIdProperty, value); }
            }

            public short DesignVersionStatusId
            {
                get { return ReadProperty(_designVersionStatusIdProperty); }
                private set { LoadProperty(_designVersionStatusIdProperty, value); }
            }

            #endregion

            #region Fields

            private static readonly PropertyInfo<int> _designIdProperty = RegisterProperty<int>("DesignId");
            private static readonly PropertyInfo<short> _designVersionStatusIdProperty = RegisterProperty<short>("DesignVersionStatusId");

            #endregion

            #region Constructor

            public Criteria(int designId, short designVersionStatusId)
            {
                DesignId = designId;
                DesignVersionStatusId = designVersionStatusId;
            }

            #endregion

        }

        #endregion
    }
}
