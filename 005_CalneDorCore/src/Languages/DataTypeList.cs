/*
 * Provides the read-only list of all data types, served through a static in-memory cache instead
 * of a data portal call on each request. The cache is given an async factory and a sync factory,
 * and each runs the Fetch method below. That Fetch reads every DTO from the injected repository
 * and builds one DataTypeInfo child per DTO, in the order returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using Csla.Threading;
using CalneDor.BaseUtils.Caching;
using CalneDor.Core.Languages.DataAccess;

namespace CalneDor.Core.Languages
{
    [Serializable()]
    public class DataTypeList : ReadOnlyListBase<DataTypeList, DataTypeInfo>
    {
        /// <summary>
        /// Static, so every caller in the process shares it. The first delegate is the async loader
        /// and the second the sync one; both end in this class's Fetch, and 30 minutes is passed as
        /// the time span.
        /// </summary>
        private static InMemoryItemCache<DataTypeList> _cache =
            new InMemoryItemCache<DataTypeList>(
                   async () => await DataPortal.FetchAsync<DataTypeList>(),
                   () => DataPortal.Fetch<DataTypeList>(),
                   TimeSpan.FromMinutes(30.0),
                   int.MaxValue,
                   100);

        private DataTypeList() { /* Prevent direct creation */ }

        public static async Task<DataTypeList> GetDataTypeListAsync()
        {
            // Callers get whatever instance the cache yields, not a fresh data portal fetch.
            return await _cache.GetItemAsync();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(DataTypeList), new IsInRole(AuthorizationActions.GetObject, "Users"));
        }

        [Fetch]
        private async Task DataPortal_FetchAsync(
           [Inject] IDataTypeRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            IList<DataTypeDTO> children = await repository.FetchListAsync();
            await LoadObjectsAsync(children);
        }

        private async Task LoadObjectsAsync(IList<DataTypeDTO> items)
        {
            // Events are muted and the read-only lock is lifted only while the children are added,
            // then both are put back.
            bool raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            foreach (DataTypeDTO dto in items)
            {
                var child = await DataPortal.FetchChildAsync<DataTypeInfo>(dto);
                Add(child);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = raiseEvents;
        }
    }
}
