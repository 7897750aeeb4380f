/*
 * Loads every design version status as a read-only list, which can start with an extra "All"
 * entry. The factories pass a flag in a private Criteria to DataPortal.FetchAsync. The fetch
 * handler gets all DTOs from an injected IDesignVersionStatusRepository and hands them, with the
 * criteria, to LoadObjectsAsync, which builds one DesignVersionStatusInfo per DTO. Reading the
 * list requires the "Users" role.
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
    public class DesignVersionStatusList : ReadOnlyListBase<DesignVersionStatusList, DesignVersionStatusInfo>
    {
        #region Business Rules
        #endregion

        #region Constructor

        private DesignVersionStatusList()
        { /* Require use of factory methods */ }
        #endregion

        #region Factory Methods

        /// <summary>
        /// Chargement de la liste sans status Fetch All
        /// </summary>
        /// <returns></returns>
        public static async Task<DesignVersionStatusList> GetDesignVersionStatusListAsync()
        {
            // Defaults to no "All" entry, so the list holds only what the repository returns.
            return await GetDesignVersionStatusListAsync(false);
        }

        public static async Task<DesignVersionStatusList> GetDesignVersionStatusListAsync(bool includeStatusOfAll)
        {
            return await DataPortal.FetchAsync<DesignVersionStatusList>(new Criteria(includeStatusOfAll));
        }
        #endregion

        #region Authorization Rules

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static new void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(DesignVersionStatusList), new IsInRole(AuthorizationActions.GetObject, "Users"));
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
        private async Task DataPortal_FetchAsync(Criteria criteria, [Inject] IDesignVersionStatusRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            //load DTO list
            var data = await repository.FetchListAsync();

            // The repository call takes no filter; the criteria are used only afterwards, to
            // decide whether to add the "All" entry.
            await LoadObjectsAsync(criteria, data);
        }

        /// <summary>
        /// Load collection from DTOs.
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        private async Task LoadObjectsAsync(Criteria criteria, IList<DesignVersionStatusDTO> items)
        {
            // Keeps the caller's event setting, silences list-changed events during the bulk add,
            // and restores the saved value at the end.
            bool oldValue = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false; // required in order to populate the (readonly) children via child fetch operations.

            // When the flag is set, an entry with id 0, code "BI_ALL" and name "All" is built
            // through the same child fetch as real rows and added first, so it sits at index 0.
            // Its IsDeletable comes out false, because 0 is not above 1.
            if (criteria.IncludeStatusOfAll)
            {
                var item = await DataPortal.FetchChildAsync<DesignVersionStatusInfo>(new DesignVersionStatusDTO() { DesignVersionStatusId = 0, DesignVersionStatusCode = "BI_ALL", DesignVersionStatusName = "All" });
                Add(item);
            }

            foreach (var item in items)
            {
                // Child object
                var child = await DataPortal.FetchChildAsync<DesignVersionStatusInfo>(item);
                // Rows follow in repository order. With no rows and the flag off the list is
                // empty, and with the flag on it holds only "All".
                Add(child);
            }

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
            /// The setter is private and uses LoadProperty, so the flag is fixed by the
            /// constructor.
            /// </summary>
            public bool IncludeStatusOfAll
            {
                get { return ReadProperty(_includeStatusOfAllProperty); }
                private set { LoadProperty(_includeStatusOfAllProperty, value); }
            }

            #endregion

            #region Fields

            private static readonly PropertyInfo<bool> _includeStatusOfAllProperty = RegisterProperty<bool>("IncludeStatusOfAll");
            #endregion

            #region Constructor

            public Criteria() { }

            public Criteria(bool includeStatusOfAll)
            {
                IncludeStatusOfAll = includeStatusOfAll;
            }

            #endregion

        }
        #endregion
    }
}
