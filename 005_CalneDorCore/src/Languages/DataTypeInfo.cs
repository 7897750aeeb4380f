/*
 * Holds a read-only pair of a data type and its display name, filled by the CSLA child data portal
 * from a DataTypeDTO when DataTypeList loads.
 */
using System;
using System.Threading.Tasks;

using Csla;
using CalneDor.Core.Languages.DataAccess;

namespace CalneDor.Core.Languages
{
    [Serializable]
    public class DataTypeInfo : ReadOnlyBase<DataTypeInfo>
    {
        private static readonly PropertyInfo<DataTypes> _dataTypeProperty = RegisterProperty<DataTypes>(nameof(DataType));
        public DataTypes DataType => GetProperty(_dataTypeProperty);

        private static readonly PropertyInfo<string> _dataTypeNameProperty = RegisterProperty<string>(nameof(DataTypeName));
        public string DataTypeName => GetProperty(_dataTypeNameProperty);

        private DataTypeInfo() { }

        [FetchChild]
        private async Task DataPortal_FetchChildAsync(DataTypeDTO data)
        {
            await LoadObjectAsync(data);
        }

        private Task LoadObjectAsync(DataTypeDTO data)
        {
            // The cast has no range check, so a DataTypeId that matches no DataTypes member is
            // still stored.
            LoadProperty(_dataTypeProperty, (DataTypes)data.DataTypeId);
            LoadProperty(_dataTypeNameProperty, data.DataTypeName);

            return Task.CompletedTask;
        }
    }
}
