/*
 * Editable child object that holds three naming templates and a maximum size for one language and
 * one DataTypes value. DataTypeConversionEdits either creates it for a single data type or loads
 * it from a DataTypeConversionDTO. Its insert, update and delete child methods receive a
 * LanguageEdit parent and write through an injected IDataTypeConversionRepository. The DTO stores
 * the enum as a short DataTypeId, which is cast back on load, and after an insert or update only
 * the id and timestamps are read back from the repository.
 */
using Csla;
using CalneDor.Core.Languages;
using CalneDor.Core.Languages.DataAccess;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace CalneDor.Core.Languages
{
    /// <summary>
    /// There are no factory methods, so instances come only through the child data portal.
    /// </summary>
    [Serializable]
    public class DataTypeConversionEdit : BusinessBase<DataTypeConversionEdit>
    {
        //Properties
        #region Property Declartion

        private static readonly PropertyInfo<int> _dataTypeConversionIdProperty = RegisterProperty<int>(nameof(DataTypeConversionId));
        /// <summary>
        /// Zero until it is loaded from a DTO or assigned by the repository on insert.
        /// </summary>
        public int DataTypeConversionId
        {
            get { return GetProperty(_dataTypeConversionIdProperty); }
        }

        /// <summary>
        /// There is no setter. On insert the value is copied from the parent LanguageEdit's
        /// LanguageId, which ties the new row to its language.
        /// </summary>
        private static readonly PropertyInfo<int> _languageIdProperty = RegisterProperty<int>(nameof(LanguageId));
        public int LanguageId
        {
            get { return GetProperty(_languageIdProperty); }
        }

        private static readonly PropertyInfo<DataTypes> _dataTypeProperty = RegisterProperty<DataTypes>(nameof(DataType));
        /// <summary>
        /// Set once, on create or on load, and never changed afterwards because the property has no
        /// setter.
        /// </summary>
        public DataTypes DataType
        {
            get { return GetProperty(_dataTypeProperty); }
        }
        /// <summary>
        /// Not a registered property, only the enum member's name; a stored id with no matching
        /// member prints as its number, so 42 gives "42".
        /// </summary>
        public string DataTypeName
        {
            get { return GetProperty(_dataTypeProperty).ToString(); }
        }

        private static readonly PropertyInfo<string> _dataTypeNamingTemplateProperty = RegisterProperty<string>(nameof(DataTypeNamingTemplate));
        /// <summary>
        /// Limited to 500 characters; null is allowed because no Required rule applies.
        /// </summary>
        [MaxLength(500)]
        public string DataTypeNamingTemplate
        {
            get { return GetProperty(_dataTypeNamingTemplateProperty); }
            set { SetProperty<string>(_dataTypeNamingTemplateProperty, value); }
        }

        private static readonly PropertyInfo<string> _dataSizeNamingTemplateProperty = RegisterProperty<string>(nameof(DataSizeNamingTemplate));
        [MaxLength(500)]
        public string DataSizeNamingTemplate
        {
            get { return GetProperty(_dataSizeNamingTemplateProperty); }
            set { SetProperty<string>(_dataSizeNamingTemplateProperty, value); }
        }

        /// <summary>
        /// Create sets this to int.MaxValue (2147483647), so a new conversion starts at the largest
        /// int value rather than zero.
        /// </summary>
        private static readonly PropertyInfo<int> _maxSizeProperty = RegisterProperty<int>(nameof(MaxSize));
        public int MaxSize
        {
            get { return GetProperty(_maxSizeProperty); }
            set { SetProperty<int>(_maxSizeProperty, value); }
        }

        private static readonly PropertyInfo<string> _excessiveDataSizeNamingTemplateProperty = RegisterProperty<string>(nameof(ExcessiveDataSizeNamingTemplate));
        [MaxLength(500)]
        public string ExcessiveDataSizeNamingTemplate
        {
            get { return GetProperty(_excessiveDataSizeNamingTemplateProperty); }
            set { SetProperty<string>(_excessiveDataSizeNamingTemplateProperty, value); }
        }

        /// <summary>
        /// No public setter; the value comes from create, load, or the repository after a save.
        /// </summary>
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        [Required]
        public DateTime CreatedAt
        {
            get { return GetProperty(_createdAtProperty); }
        }

        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
        [Required]
        public string CreatedBy
        {
            get { return GetProperty(_createdByProperty); }
            set { SetProperty<string>(_createdByProperty, value); }
        }

        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        [Required]
        public DateTime UpdatedAt
        {
            get { return GetProperty(_updatedAtProperty); }
        }

        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
        [Required]
        public string UpdatedBy
        {
            get { return GetProperty(_updatedByProperty); }
            set { SetProperty<string>(_updatedByProperty, value); }
        }
        #endregion

        #region Properties
        #endregion
        #region Constructors

        private DataTypeConversionEdit()
        { }
        #endregion

        #region Validation Rules

        /// <summary>
        /// Only the base rules are added, so validation comes from the MaxLength and Required
        /// attributes.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }
        #endregion

        #region Authorization Rules


        /// <summary>
        /// The method is empty, so no role rules are registered for this type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
        }


        #endregion




        #region Data Access
        /// <summary>
        /// Receives one DataTypes value from the parent collection. The id and LanguageId stay zero
        /// until insert, when the parent's LanguageId and the repository's key fill them.
        /// </summary>
        [CreateChild]
        private Task DataPortal_CreateAsync(DataTypes dataType)
        {
            using (BypassPropertyChecks)
            {

                LoadProperty(_dataTypeProperty, dataType);
                LoadProperty(_maxSizeProperty, int.MaxValue);
                // The identity name is null when no user is set, which breaks the Required rules
                // on CreatedBy and UpdatedBy.
                LoadProperty(_createdByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);

                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
            }

            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// The DTO comes from the parent collection's single query, so no repository read is made
        /// per item.
        /// </summary>
        [FetchChild]
        private Task DataPortal_FetchChildAsync(DataTypeConversionDTO data, [Inject] IDataTypeConversionRepository repository)
        {
            {
                return LoadObjectAsync(data);
            }
        }
        private Task LoadObjectAsync(DataTypeConversionDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_dataTypeConversionIdProperty, data.DataTypeConversionId);
                LoadProperty(_languageIdProperty, data.LanguageId);
                // The stored short id is cast straight to the enum without a range check, so an id
                // outside DataTypes still loads.
                LoadProperty(_dataTypeProperty, (DataTypes)data.DataTypeId);
                LoadProperty(_dataTypeNamingTemplateProperty, data.DataTypeNamingTemplate);
                LoadProperty(_dataSizeNamingTemplateProperty, data.DataSizeNamingTemplate);
                LoadProperty(_maxSizeProperty, data.MaxSize);
                LoadProperty(_excessiveDataSizeNamingTemplateProperty, data.ExcessiveDataSizeNamingTemplate);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);
            }

            // Running the rules after load makes over-long templates or missing audit fields show
            // up as broken rules straight away.
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }
        [InsertChild]
        private async Task DataPortal_InsertAsync(LanguageEdit parent, [Inject] IDataTypeConversionRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
            // This must run before LoadDTO so that the inserted row carries the parent's key.
            LoadProperty(_languageIdProperty, parent.LanguageId);
            var data = LoadDTO();
            data = await repository.InsertAsync(data);
            LoadObjectChanges(data);
            FieldManager.UpdateChildren(this);

        }
        [UpdateChild]
        private async Task DataPortal_UpdateAsync(LanguageEdit parent, [Inject] IDataTypeConversionRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
            // Skips the repository call when none of this object's own fields has changed.
            if (IsSelfDirty)
            {
                var data = LoadDTO();
                data = await repository.UpdateAsync(data);
                LoadObjectChanges(data);
            }
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// DataTypeId is the enum's numeric value narrowed to short, the same value that
        /// LoadObjectAsync casts back.
        /// </summary>
        private DataTypeConversionDTO LoadDTO()
        {
            return new DataTypeConversionDTO
            {
                DataTypeConversionId = ReadProperty(_dataTypeConversionIdProperty),
                LanguageId = ReadProperty(_languageIdProperty),
                DataTypeId = (short)ReadProperty(_dataTypeProperty),
                DataTypeNamingTemplate = ReadProperty(_dataTypeNamingTemplateProperty),
                DataSizeNamingTemplate = ReadProperty(_dataSizeNamingTemplateProperty),
                MaxSize = ReadProperty(_maxSizeProperty),
                ExcessiveDataSizeNamingTemplate = ReadProperty(_excessiveDataSizeNamingTemplateProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty)
            };
        }
        /// <summary>
        /// Only the key and timestamps are copied back; the templates, size and user fields keep
        /// their in-memory values.
        /// </summary>
        private void LoadObjectChanges(DataTypeConversionDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_dataTypeConversionIdProperty, data.DataTypeConversionId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);

            }
        }
        /// <summary>
        /// Reads the id without authorization checks and passes only that id to the repository
        /// delete.
        /// </summary>
        [DeleteSelfChild]
        private async Task DataPortal_DeleteSelfAsync(LanguageEdit parent, [Inject] IDataTypeConversionRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
            int id = ReadProperty(_dataTypeConversionIdProperty);
            await repository.DeleteAsync(id);
        }
        #endregion

    }
}
