/*
 * Holds one read-only row that describes how a data type is rendered for a language: its id, the
 * owning language id, the data type, three naming template strings and a maximum size. Instances
 * are built only through the CSLA child data portal. The portal calls the FetchChild method with a
 * DataTypeConversionDTO, and that method copies each DTO field into the registered properties.
 * There are no setters, so the values stay exactly as loaded.
 */
using System;
using System.Threading.Tasks;

using Csla;
using CalneDor.Core.Languages.DataAccess;

namespace CalneDor.Core.Languages
{
    [Serializable]
    public class DataTypeConversionInfo : ReadOnlyBase<DataTypeConversionInfo>
    {
        private static readonly PropertyInfo<int> _dataTypeConversionIdProperty = RegisterProperty<int>(nameof(DataTypeConversionId));
        public int DataTypeConversionId => GetProperty(_dataTypeConversionIdProperty);

        private static readonly PropertyInfo<int> _languageIdProperty = RegisterProperty<int>(nameof(LanguageId));
        public int LanguageId => GetProperty(_languageIdProperty);

        private static readonly PropertyInfo<DataTypes> _dataTypeProperty = RegisterProperty<DataTypes>(nameof(DataType));
        public DataTypes DataType => GetProperty(_dataTypeProperty);

        private static readonly PropertyInfo<string> _dataTypeNamingTemplateProperty = RegisterProperty<string>(nameof(DataTypeNamingTemplate));
        public string DataTypeNamingTemplate => GetProperty(_dataTypeNamingTemplateProperty);

        private static readonly PropertyInfo<string> _dataSizeNamingTemplateProperty = RegisterProperty<string>(nameof(DataSizeNamingTemplate));
        public string DataSizeNamingTemplate => GetProperty(_dataSizeNamingTemplateProperty);

        private static readonly PropertyInfo<int> _maxSizeProperty = RegisterProperty<int>(nameof(MaxSize));
        public int MaxSize => GetProperty(_maxSizeProperty);

        private static readonly PropertyInfo<string> _excessiveDataSizeNamingTemplateProperty = RegisterProperty<string>(nameof(ExcessiveDataSizeNamingTemplate));
        public string ExcessiveDataSizeNamingTemplate => GetProperty(_excessiveDataSizeNamingTemplateProperty);

        /// <summary>
        /// Private, so instances come only from the data portal fetch below.
        /// </summary>
        private DataTypeConversionInfo() { }

        [FetchChild]
        private async Task DataPortal_FetchChildAsync(DataTypeConversionDTO data)
        {
            await LoadObjectAsync(data);
        }

        private Task LoadObjectAsync(DataTypeConversionDTO data)
        {
            LoadProperty(_dataTypeConversionIdProperty, data.DataTypeConversionId);
            LoadProperty(_languageIdProperty, data.LanguageId);
            // The stored integer is cast straight to DataTypes, and C# does not check that it
            // names a defined member. An id with no matching member is kept as an unnamed enum
            // value.
            LoadProperty(_dataTypeProperty, (DataTypes)data.DataTypeId);
            LoadProperty(_dataTypeNamingTemplateProperty, data.DataTypeNamingTemplate);
            LoadProperty(_dataSizeNamingTemplateProperty, data.DataSizeNamingTemplate);
            LoadProperty(_maxSizeProperty, data.MaxSize);
            LoadProperty(_excessiveDataSizeNamingTemplateProperty, data.ExcessiveDataSizeNamingTemplate);

            // All loading is synchronous; the completed task only lets the fetch method await this
            // call.
            return Task.CompletedTask;
        }
    }
}
