/*
 * Holds one field definition of a data structure template as a CSLA child business object, filled
 * from and written back to a FieldTemplateDTO through an injected IFieldTemplateRepository. A new
 * child gets its defaults in the create step, and FieldTemplateEdits then calls Initialise to give
 * it the next sequence and a temporary negative id. Fetch copies every DTO column into managed
 * properties; insert and update build a DTO with LoadDTO, pass it to the repository and copy back
 * only the id and timestamps it returns. The owning DataStructureTemplateEdit supplies the data
 * structure id at insert time.
 */
using Csla;
using CalneDor.Validation.Core;
using System;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using CalneDor.Core.Templating.DataStructures.DataAccess;

namespace CalneDor.Core.Templating.DataStructures
{
    [Serializable]
    public class FieldTemplateEdit : BusinessBase<FieldTemplateEdit>
    {
        #region Properties 

        private static readonly PropertyInfo<int> _fieldTemplateIdProperty = RegisterProperty<int>(nameof(FieldTemplateId));

        /// <summary>
        /// Read-only to callers; it changes only in Initialise, when loading from a DTO and after
        /// an insert returns the stored id.
        /// </summary>
        public int FieldTemplateId => GetProperty(_fieldTemplateIdProperty);

        private static readonly PropertyInfo<int> _originalFieldTemplateIdProperty = RegisterProperty<int>(nameof(OriginalFieldTemplateId));

        /// <summary>
        /// Holds the id the object had when it was fetched or initialised; LoadObjectChanges never
        /// touches it, so after an insert it keeps the negative temporary id while FieldTemplateId
        /// holds the stored one.
        /// </summary>
        public int OriginalFieldTemplateId => GetProperty(_originalFieldTemplateIdProperty);

        private static readonly PropertyInfo<int> _dataStructureTemplateIdProperty = RegisterProperty<int>(nameof(DataStructureTemplateId));

        /// <summary>
        /// Zero on a new object until DataPortal_Insert copies it from the parent.
        /// </summary>
        public int DataStructureTemplateId => GetProperty(_dataStructureTemplateIdProperty);

        private static readonly PropertyInfo<string> _fieldNamingTemplateProperty = RegisterProperty<string>(nameof(FieldNamingTemplate));

        /// <summary>
        /// Checked through CSLA's data annotation rules: the value must be present, at most 1000
        /// characters long, and made of the characters allowed by the set called NamingTemplate.
        /// </summary>
        [Required]
        [MaxLength(1000)]
        [CharacterSet("NamingTemplate")]
        public string FieldNamingTemplate
        {
            get { return GetProperty(_fieldNamingTemplateProperty); }
            set { SetProperty(_fieldNamingTemplateProperty, value); }
        }

        private static readonly PropertyInfo<DataTypes> _dataTypeProperty = RegisterProperty<DataTypes>(nameof(DataType));

        public DataTypes DataType
        {
            get { return GetProperty(_dataTypeProperty); }
            set { SetProperty(_dataTypeProperty, value); }
        }

        private static readonly PropertyInfo<bool> _isUnlimitedLengthProperty = RegisterProperty<bool>(nameof(IsUnlimitedLength));

        public bool IsUnlimitedLength
        {
            get { return GetProperty(_isUnlimitedLengthProperty); }
            set { SetProperty(_isUnlimitedLengthProperty, value); }
        }

        /// <summary>
        /// Reads the type with ReadProperty, so no authorization check runs; the eight string,
        /// binary, XML and JSON types listed below count as needing a length, and any other
        /// DataTypes value gives false.
        /// </summary>
        public bool DataTypeRequiresDataLength
        {
            get
            {
                DataTypes propertyValue = ReadProperty(_dataTypeProperty);

                switch (propertyValue)
                {
                    case DataTypes.FixedLengthString:
                    case DataTypes.FixedLengthUnicodeString:
                    case DataTypes.FixedLengthBinary:
                    case DataTypes.String:
                    case DataTypes.UnicodeString:
                    case DataTypes.Binary:
                    case DataTypes.Xml:
                    case DataTypes.Json:
                        return true;
                    default:
                        return false;
                }
            }
        }

        private static readonly PropertyInfo<int> _dataLengthProperty = RegisterProperty<int>(nameof(DataLength));

        public int DataLength
        {
            get => GetProperty(_dataLengthProperty);
            set => SetProperty(_dataLengthProperty, value);
        }

        /// <summary>
        /// Example: UnicodeString with IsUnlimitedLength true gives "Unlimited"; with it false and
        /// DataLength 50 gives "50"; a type outside the length list gives an empty string whatever
        /// the two length fields hold.
        /// </summary>
        public string DataLengthDisplayString
        {
            get
            {
                if (DataTypeRequiresDataLength)
                {
                    if (ReadProperty(_isUnlimitedLengthProperty))
                    {
                        return "Unlimited";
                    }
                    return ReadProperty(_dataLengthProperty).ToString();
                }
                return string.Empty;
            }
        }

        private static readonly PropertyInfo<string> _defaultValueProperty = RegisterProperty<string>(nameof(DefaultValue));

        [MaxLength(1000)]
        public string DefaultValue
        {
            get { return GetProperty(_defaultValueProperty); }
            set { SetProperty(_defaultValueProperty, value); }
        }

        private static readonly PropertyInfo<SpecialFieldBehaviours> _specialBehavioursProperty = RegisterProperty<SpecialFieldBehaviours>(nameof(SpecialBehaviours));

        /// <summary>
        /// Kept as the enum here and stored as an int in the DTO.
        /// </summary>
        public SpecialFieldBehaviours SpecialBehaviours
        {
            get { return GetProperty(_specialBehavioursProperty); }
            set { SetProperty(_specialBehavioursProperty, value); }
        }

        private static readonly PropertyInfo<bool> _isRequiredProperty = RegisterProperty<bool>(nameof(IsRequired));

        public bool IsRequired
        {
            get { return GetProperty(_isRequiredProperty); }
            set { SetProperty(_isRequiredProperty, value); }
        }

        private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(nameof(Sequence));

        public int Sequence
        {
            get { return GetProperty(_sequenceProperty); }
            set { SetProperty(_sequenceProperty, value); }
        }
  
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));

        [Required]
        public DateTime CreatedAt => GetProperty(_createdAtProperty);

        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));

        [Required]
        public string CreatedBy
        {
            get => GetProperty(_createdByProperty);
            set => SetProperty(_createdByProperty, value);
        }

        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));

        [Required]
        public DateTime UpdatedAt => GetProperty(_updatedAtProperty);

        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));

        [Required]
        public string UpdatedBy
        {
            get => GetProperty(_updatedByProperty);
            set => SetProperty(_updatedByProperty, value);
        }
        #endregion

        #region Child methods

        /// <summary>
        /// FieldTemplateEdits.AddNewCore calls this with one more than the highest sequence in the
        /// list. The id is the negated sequence, e.g. sequence 4 gives id -4, so children added
        /// this way each get a different id that fieldset members can match by FieldTemplateId
        /// before anything is saved.
        /// </summary>
        internal void Initialise(int initialSequence)
        {
            LoadProperty(_sequenceProperty, initialSequence);

            LoadProperty(_fieldTemplateIdProperty, -initialSequence);
            LoadProperty(_originalFieldTemplateIdProperty, -initialSequence);
        }

        #endregion

        #region Constructor

        private FieldTemplateEdit()
        { /* Require use of factory methods to get object */ }

        #endregion

        #region Validation rules

        /// <summary>
        /// Adds only what the base class registers, which in CSLA includes the data annotation
        /// attributes declared on the properties above.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }

        #endregion

        #region Authorization rules

        /// <summary>
        /// CSLA finds this static method by name; it registers no rules, so no object-level
        /// permission is required for this type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
        }

        #endregion

        #region Data Access


        /// <summary>
        /// BypassPropertyChecks lets the defaults load without rules or authorization firing per
        /// property; CheckRules then runs once, so the empty naming template shows as broken
        /// Required straight away. The user names are null when there is no current identity.
        /// </summary>
        [CreateChild]
        private Task DataPortal_CreateAsync()
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
                LoadProperty(_dataTypeProperty, DataTypes.UnicodeString);
                LoadProperty(_dataLengthProperty, 50);
                LoadProperty(_isRequiredProperty, true);
            }
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// FieldTemplateEdits calls this for each DTO it fetched; all the copying happens in
        /// LoadObjectAsync.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(DataStructures.DataAccess.FieldTemplateDTO data, [Inject] DataStructures.DataAccess.IFieldTemplateRepository repository)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Both the current and the original id are set to the stored id here. The casts turn
        /// DataTypeId and SpecialBehaviours back into enums; a number with no named member is kept
        /// as it is by the cast. Rules are checked after loading so stored values that break an
        /// attribute rule show as broken at once.
        /// </summary>
        private Task LoadObjectAsync(DataStructures.DataAccess.FieldTemplateDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_fieldTemplateIdProperty, data.FieldTemplateId);
                LoadProperty(_originalFieldTemplateIdProperty, data.FieldTemplateId);
                LoadProperty(_dataStructureTemplateIdProperty, data.DataStructureTemplateId);
                LoadProperty(_fieldNamingTemplateProperty, data.FieldNamingTemplate);
                LoadProperty(_dataTypeProperty, (DataTypes)data.DataTypeId);
                LoadProperty(_isUnlimitedLengthProperty, data.IsUnlimitedLength);
                LoadProperty(_dataLengthProperty, data.DataLength);
                LoadProperty(_defaultValueProperty, data.DefaultValue);
                LoadProperty(_specialBehavioursProperty, (SpecialFieldBehaviours)data.SpecialBehaviours);
                LoadProperty(_isRequiredProperty, data.IsRequired);
                LoadProperty(_sequenceProperty, data.Sequence);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);

            }
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// The data structure id is taken from the parent before the DTO is built, so the new row
        /// is written against that parent; the DTO the repository returns supplies the new id and
        /// timestamps.
        /// </summary>
        [InsertChild]
        private void DataPortal_Insert(DataStructureTemplateEdit parent,[Inject] DataStructures.DataAccess.IFieldTemplateRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            LoadProperty(_dataStructureTemplateIdProperty, parent.DataStructureTemplateId);

            var data = LoadDTO();
            data = repository.Insert(data);

            LoadObjectChanges(data);

            // Lets CSLA save any child objects held in managed fields of this object.
            FieldManager.UpdateChildren(this);
        }

        [UpdateChild]
        private void DataPortal_Update(DataStructureTemplateEdit parent, [Inject] DataStructures.DataAccess.IFieldTemplateRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // IsSelfDirty is false when no property of this object itself changed, so no write is
            // sent; children are still passed on below.
            if (IsSelfDirty)
            {
                var data = LoadDTO();
                data = repository.Update(data);

                LoadObjectChanges(data);
            }
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Reads every value with ReadProperty and casts the enums to the short and int the DTO
        /// uses. OriginalFieldTemplateId is not part of the DTO, so it never reaches the
        /// repository.
        /// </summary>
        private DataStructures.DataAccess.FieldTemplateDTO LoadDTO()
        {
            return new DataStructures.DataAccess.FieldTemplateDTO()
            {
                FieldTemplateId = ReadProperty(_fieldTemplateIdProperty),
                FieldNamingTemplate = ReadProperty(_fieldNamingTemplateProperty),
                DataStructureTemplateId = ReadProperty(_dataStructureTemplateIdProperty),
                DataTypeId = (short)ReadProperty(_dataTypeProperty),
                IsUnlimitedLength = ReadProperty(_isUnlimitedLengthProperty),
                DataLength = ReadProperty(_dataLengthProperty),
                DefaultValue = ReadProperty(_defaultValueProperty),
                SpecialBehaviours = (int)ReadProperty(_specialBehavioursProperty),
                IsRequired = ReadProperty(_isRequiredProperty),
                Sequence = ReadProperty(_sequenceProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty)
            };
        }
        /// <summary>
        /// Only the id and the two timestamps are taken from the returned row; CreatedBy, UpdatedBy
        /// and OriginalFieldTemplateId keep their in-memory values.
        /// </summary>
        private void LoadObjectChanges(DataStructures.DataAccess.FieldTemplateDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_fieldTemplateIdProperty, data.FieldTemplateId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// Removes the stored row by the object's current FieldTemplateId; the parent is passed by
        /// CSLA but not used.
        /// </summary>
        [DeleteSelfChild]
        private void DataPortal_DeleteSelf(DataStructureTemplateEdit parent, [Inject] DataStructures.DataAccess.IFieldTemplateRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            var id = ReadProperty(_fieldTemplateIdProperty);
            repository.Delete(id);
        }

        #endregion
    }
}
