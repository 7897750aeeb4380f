/*
 * Lists the data structures of one design version as read-only DataStructureInfo items. One
 * repository call returns all the DTOs, and each DTO is turned into a child item through the data
 * portal. While items are added, the list is briefly made writable and stops raising change
 * events, and both are restored afterwards. No authorization rules are registered.
 */
using Csla;
using CalneDor.Core.Design.DataAccess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace CalneDor.Core.Design
{
    [Serializable]
    public class DataStructureList : ReadOnlyListBase<DataStructureList, DataStructureInfo>
    {
        private DataStructureList()
        {/* require use of factory methods */ }

        /// <summary>
        /// The only way to get a list; the private constructor blocks direct creation.
        /// </summary>
        public static async Task<DataStructureList> GetDataStructureListAsync(int designVersionId)
        {
            return await DataPortal.FetchAsync<DataStructureList>(new Criteria(designVersionId));
        }

        /// <summary>
        /// Empty, so fetching the list needs no role.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
        }

        [Csla.FetchAttribute]
        private async Task DataPortal_Fetch(Criteria criteria, [Inject] IDataStructureRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
            
            // An empty result gives an empty list; it is still marked read-only.
            var data = await repository.FetchListAsync(criteria.DesignVersionId);
            await LoadObjects(data);

        }


        /// <summary>
        /// The previous RaiseListChangedEvents value is saved and restored instead of being forced
        /// to true. IsReadOnly is lifted only for the adds, because Add on a read-only list throws.
        /// </summary>
        private async Task LoadObjects(IList<DataStructureDTO> items)
        {
            var rlce = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            foreach (var item in items)
            {
                // Each DTO goes to DataStructureInfo's FetchChild handler, and items are added in
                // the order the repository returned them.
                var child = await DataPortal.FetchChildAsync<DataStructureInfo>(item);
                Add(child);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = rlce;
        }

        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            private static readonly PropertyInfo<int> _DesignVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
            public int DesignVersionId { get { return ReadProperty(_DesignVersionIdProperty); } private set { LoadProperty(_DesignVersionIdProperty, value); } }

            public Criteria(int designVersionId)
            {
                DesignVersionId = designVersionId;
            }
        }
    }
}
