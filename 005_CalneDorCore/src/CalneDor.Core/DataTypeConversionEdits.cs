/*
 * Editable child collection of DataTypeConversionEdit items for one language. On create it builds
 * one item for each entry of DataTypeList, passing that entry's DataType. On fetch it turns the
 * repository's DTO list for a language id into items. Each item is saved through its own child
 * methods.
 */
using Csla;
using CalneDor.Core.Languages;
using CalneDor.Core.Languages.DataAccess;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Languages
{
    [Serializable]
    public class DataTypeConversionEdits : BusinessListBase<DataTypeConversionEdits, DataTypeConversionEdit>
    {
        #region Constructors

        private DataTypeConversionEdits()
        {
            /* Require use of factory methods*/
        }
        #endregion

        #region Factory Methods

        #endregion
        #region Data Access
        [CreateChild]
        private async Task DataPortal_CreateChildAsync([Inject] IDataTypeConversionRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var list = await DataTypeList.GetDataTypeListAsync();
            await CreateObjectsAsync(list);
        }

        [FetchChild]
        private async Task DataPortal_FetchChildAsync(int languageId, [Inject] IDataTypeConversionRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var list = await repository.FetchListAsync(languageId);
            await LoadObjectsAsync(list);
        }
        /// <summary>
        /// List-changed events are muted during the bulk add and then restored to their earlier
        /// setting, so listeners see no notification per item; an empty DataTypeList gives an empty
        /// collection.
        /// </summary>
        private async Task CreateObjectsAsync(DataTypeList items)
        {
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            foreach (var item in items)
            {
                var child = await DataPortal.CreateChildAsync<DataTypeConversionEdit>(item.DataType);
                Add(child);
            }
            RaiseListChangedEvents = raiseEvents;
        }
        /// <summary>
        /// Follows the same pattern for fetched DTOs; items are added in the order the repository
        /// returns them.
        /// </summary>
        private async Task LoadObjectsAsync(IList<DataTypeConversionDTO> items)
        {
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            foreach (var item in items)
            {
                var child = await DataPortal.FetchChildAsync<DataTypeConversionEdit>(item);
                Add(child);
            }
            RaiseListChangedEvents = raiseEvents;
        }
        #endregion


    }
}
