using CalneDor.Core.Systems.DataAccess;
using System;
using System.Collections.Generic;
using Csla;
using Csla.Rules;

namespace CalneDor.Core.Systems
{
    /// <summary>
    /// System list entity read only collection business class that extends CSLA ReadOnlyListBase
    /// </summary>
    [Serializable]
    public partial class SystemList : ReadOnlyListBase<SystemList, SystemInfo>
    {
        #region Constructors

        /// <summary>
        /// Initializes an instance of the class through the data portal only
        /// </summary>
        private SystemList()
        {
        }

        #endregion

        #region Factory methods

        /// <summary>
        /// System info entity async factory method
        /// </summary>
        /// <returns>Task<SystemList></returns>
        /// Factory method
        public static async System.Threading.Tasks.Task<SystemList> GetSystemListAsync()
        {
            return await DataPortal.FetchAsync<SystemList>();
        }

        /// <summary>
        /// CSLA based method to add object authorization rules
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(SystemList), new CommonRules.IsInRole(AuthorizationActions.GetObject, new string[] { "Users" }));
        }

        #endregion

        #region CSLA methods

        /// <summary>
        /// CSLA based method to fetch system async object
        /// </summary>
        /// <param name="repository">System repository</param>
        /// <returns>Task</returns>
        /// CSLA method to fetch
        [Fetch]
        private async System.Threading.Tasks.Task DataPortal_Fetch([Inject] ISystemRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));

            var data = await repository.FetchListAsync();
            await LoadObjects(data);
        }

        /// <summary>
        /// CSLA based async load objects
        /// </summary>
        /// <param name="items">List of DTO objects</param>
        /// <returns>System.Threading.Tasks.Task</returns>
        /// Load list of data to object
        private async System.Threading.Tasks.Task LoadObjects(IList<SystemDTO> items)
        {
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;

            foreach (var item in items)
            {
                var child = await DataPortal.FetchChildAsync<SystemInfo>(item);
                Add(child);
            }

            IsReadOnly = true;
            RaiseListChangedEvents = raiseEvents;
        }

    #endregion
    }
}
