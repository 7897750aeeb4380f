/*
 * Read-only list of CodingStandardInfo items for every coding standard the repository returns. The
 * factory asks the data portal to fetch, the injected repository returns a DTO list, and each DTO
 * becomes a child through FetchChildAsync. Getting the list requires the Users role.
 */
using Csla;
using CalneDor.Core.Languages.DataAccess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace CalneDor.Core.Languages
{
    [Serializable]
    public class CodingStandardList : ReadOnlyListBase<CodingStandardList, CodingStandardInfo>
    {
        #region Constructors

        private CodingStandardList()
        {
            /* Require use of factory methods*/
        }
        #endregion

        #region Factory Methods

        public async static Task<CodingStandardList> GetCodingStandardListAsync()
        {
            return await DataPortal.FetchAsync<CodingStandardList>();
        }
        #endregion

        #region Auth Methods
        #region Authorization Rules
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            Csla.Rules.BusinessRules.AddRule(typeof(CodingStandardList),
        new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.GetObject, new string[] { "Users" }));
        }
        #endregion

        #endregion
        #region Data Access
        [Fetch]
        private async Task DataPortal_FetchAsync([Inject] ICodingStandardRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var list = await repository.FetchListAsync();
            await LoadObjectsAsync(list);
        }
        /// <summary>
        /// The list is read-only once loaded, so IsReadOnly is lifted while items are added and set
        /// back afterwards. List-changed events are muted during the loop and then restored to
        /// their earlier setting rather than forced on. An empty input leaves an empty list.
        /// </summary>
        private async Task LoadObjectsAsync(IList<CodingStandardDTO> items)
        {
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            foreach (var item in items)
            {
                var child = await DataPortal.FetchChildAsync<CodingStandardInfo>(item);
                Add(child);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = raiseEvents;
        }
        #endregion


    }
}
