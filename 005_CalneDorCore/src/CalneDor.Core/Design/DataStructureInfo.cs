/*
 * Serves as the read-only list item for a data structure, exposing its id, name and PII flag. It
 * is built only as a child, by DataStructureList, from a DTO that the list has already fetched, so
 * it makes no repository call of its own.
 */
using System;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Core.Design
{

    [Serializable]
    public class DataStructureInfo : ReadOnlyBase<DataStructureInfo>
    {
        private static readonly PropertyInfo<int> DataStructureIdProperty = RegisterProperty<int>(p => p.DataStructureId);
        public int DataStructureId
        {
            get { return GetProperty(DataStructureIdProperty); }
        }

        private static readonly PropertyInfo<string> DataStructureNameProperty = RegisterProperty<string>(p => p.DataStructureName);
        public string DataStructureName
        {
            get { return GetProperty(DataStructureNameProperty); }
        }

        private static readonly PropertyInfo<bool> ContainsPIIProperty = RegisterProperty<bool>(p => p.ContainsPII);
        public bool ContainsPII
        {
            get { return GetProperty(ContainsPIIProperty); }
        }
        private DataStructureInfo()
        { /* Required by factory pattern*/ }

        /// <summary>
        /// The DTO passed to FetchChildAsync by the parent list arrives here unchanged.
        /// </summary>
        [Csla.FetchChild]
        private async Task DataPortal_FetchChild(DataStructureDTO data)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// No BypassPropertyChecks is needed, because LoadProperty on a read-only object sets
        /// values without authorization or rule checks.
        /// </summary>
        private Task LoadObjectAsync(DataStructureDTO data)
        {
            LoadProperty(DataStructureIdProperty, data.DataStructureId);
            LoadProperty(DataStructureNameProperty, data.DataStructureName);
            LoadProperty(ContainsPIIProperty, data.ContainsPII);

            return Task.CompletedTask;
        }


    }
}
