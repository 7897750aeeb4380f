/*
 * Loads the read-only list of data type conversions for one language id. The static factory passes
 * the id to the CSLA data portal, which runs the Fetch method with an injected repository. Each
 * DTO from the repository becomes a DataTypeConversionInfo child through FetchChild and is
 * appended in the order returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using Csla.Threading;
using CalneDor.Core.Languages.DataAccess;

namespace CalneDor.Core.Languages
{
    [Serializable()]
    public class DataTypeConversionList : ReadOnlyListBase<DataTypeConversionList, DataTypeConversionInfo>
    {
        private DataTypeConversionList() { /* Prevent direct creation */ }

        public static async Task<DataTypeConversionList> GetDataTypeConversionListAsync(int languageId)
        {
            return await DataPortal.FetchAsync<DataTypeConversionList>(languageId);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            // Only users in the Users role may fetch this list.
            BusinessRules.AddRule(typeof(DataTypeConversionList), new IsInRole(AuthorizationActions.GetObject, "Users"));
        }

        [Fetch]
        private async Task DataPortal_FetchAsync(int languageId,
           [Inject] IDataTypeConversionRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            IList<DataTypeConversionDTO> children = await repository.FetchListAsync(languageId);
            await LoadObjectsAsync(children);
        }

        private async Task LoadObjectsAsync(IList<DataTypeConversionDTO> items)
        {
            // Change events are switched off while filling and then restored to their earlier
            // value. The read-only lock is lifted only for the Adds, and an empty DTO list leaves
            // the list empty.
            bool raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            foreach (DataTypeConversionDTO item in items)
            {
               var child = await DataPortal.FetchChildAsync<DataTypeConversionInfo>(item);
               Add(child);
            }
            IsReadOnly = true;
            RaiseListChangedEvents = raiseEvents;
        }
    }
}
