/*
 * Represents one field of a data structure as a CSLA editable child object. The owning list
 * creates it through DataPortal_Create with defaults, or fetches it from a FieldDTO. When the
 * parent saves, the data portal calls insert, update or delete-self, passing the parent
 * DataStructureEdit and an injected IFieldRepository. Values go out to the repository through
 * LoadDTO, and LoadObjectChanges takes back only the id and the timestamps the repository returns.
 * New items get a provisional negative id and a sequence through Initialise, which the owning list
 * calls. All rules are rechecked after each bulk load, because LoadProperty does not run them.
 */
using System;
using Csla;
using Csla.Rules;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Threading.Tasks;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Core.Design.Rules;
using CalneDor.Validation.Core;

namespace CalneDor.Core.Design
{
    /// <summary>
    /// Edit object for Field, implements unit of work pattern. 
    /// This is a child object, managed by the FieldEdits list.
    /// </summary>
    [Serializable]
    public class FieldEdit : BusinessBase<FieldEdit>
    {
        /// <summary>
        /// CSLA.Net requires that we specify a Criteria object to be used in any fetch operation.
        /// When using the DataPortal to retrieve a FieldEdit object, we must pass 
        /// a Criteria object containing the necessary information for the DataPortal to fetch 
        /// the object. In most cases the corresponding Criteria object would simply be named Criteria.
        /// However, rather than having many Criteria objects, specific to their containing object, we
        /// specify as a nested object within the containing object. This explicitly defines Criteria to be specific
        /// to the containing object.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            /// <summary>
            /// Carries only the field id, kept in a registered managed property so that CSLA
            /// serializes it with the criteria object.
            /// </summary>
            public Criteria(int fieldId )
            {
                this.FieldId = fieldId;
            }

            private static PropertyInfo<int> _fieldIdProperty = RegisterProperty<int> (nameof(FieldId));
            public int FieldId
            {
                get { return ReadProperty(_fieldIdProperty); }
                private set { LoadProperty(_fieldIdProperty, value); }
            }
        }

        #region Properties

        /// <summary>
        /// Read-only to callers: the id changes only through LoadProperty in Initialise, when
        /// loading a FieldDTO, and after insert from the DTO the repository returns.
        /// </summary>
        private static readonly PropertyInfo<int> _fieldIdProperty = RegisterProperty<int> (nameof(FieldId));
        /// <summary>
        /// Gets the Field Id value.
        /// </summary>
        public int FieldId
        {
            get { return GetProperty(_fieldIdProperty); }
        }

        /// <summary>
        /// Holds the id first given by Initialise or by a fetch; LoadObjectChanges updates FieldId
        /// but not this value, so after an insert it still holds the provisional negative id.
        /// </summary>
        private static readonly PropertyInfo<int> _originalFieldIdProperty = RegisterProperty<int> (nameof(OriginalFieldId));
        public int OriginalFieldId
        {
            get { return GetProperty(_originalFieldIdProperty); }
        }
        
        private static readonly PropertyInfo<int> _dataStructureIdProperty = RegisterProperty<int> (nameof(DataStructureId));
        public int DataStructureId
        {
            get { return GetProperty(_dataStructureIdProperty); }
        }

        private static readonly PropertyInfo<string> _fieldNameProperty = RegisterProperty<string> (nameof(FieldName));
        [Required]
        [MaxLength(128)]
        [CharacterSet("DataStructureName")]
        public string FieldName
        {
            get { return GetProperty(_fieldNameProperty); }
            set { SetProperty(_fieldNameProperty, value); }
        }

        private static readonly PropertyInfo<DataTypes> _dataTypeProperty = RegisterProperty<DataTypes> (nameof(DataType));
        [Required]
        public DataTypes DataType
        {
            get { return GetProperty(_dataTypeProperty); }
            set { SetProperty(_dataTypeProperty, value); }
        }

        private static readonly PropertyInfo<bool> _isUnlimitedLengthProperty = RegisterProperty<bool> (nameof(IsUnlimitedLength));
        public bool IsUnlimitedLength
        {
            get { return GetProperty(_isUnlimitedLengthProperty); }
            set { SetProperty(_isUnlimitedLengthProperty, value); }
        }

        /// <summary>
        /// Worked out from DataType on each read and not stored; ReadProperty is used, so no
        /// authorization check applies. It is true for the fixed-length and variable string,
        /// Unicode string and binary types and for Xml and Json, and any value not listed falls
        /// through to false.
        /// </summary>
        public bool DataTypeRequiresDataLength
        {
            get 
            {
                var dataType = ReadProperty(_dataTypeProperty);
                switch (dataType)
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
                }

                return false;
            }
        }

        private static readonly PropertyInfo<int> _dataLengthProperty = RegisterProperty<int> (nameof(DataLength));
        public int DataLength
        {
            get { return GetProperty(_dataLengthProperty); }
            set { SetProperty(_dataLengthProperty, value); }
        }

        /// <summary>
        /// Text for showing the length: empty when the type takes no length, "Unlimited" when
        /// IsUnlimitedLength is set, otherwise DataLength as text. For example, String with length
        /// 50 and IsUnlimitedLength false gives "50", and Json with IsUnlimitedLength true gives
        /// "Unlimited" whatever DataLength holds.
        /// </summary>
        public string DataLengthDisplayString
        {
            get
            {
                if (DataTypeRequiresDataLength)
                    return ReadProperty(_isUnlimitedLengthProperty)
                        ? "Unlimited"
                        : ReadProperty(_dataLengthProperty).ToString();

                return string.Empty;
            }
        }

        private static readonly PropertyInfo<string> _defaultValueProperty = RegisterProperty<string> (nameof(DefaultValue));
        [MaxLength(1000)]
        [CharacterSet("LatinFreeText")]
        public string DefaultValue
        {
            get { return GetProperty(_defaultValueProperty); }
            set { SetProperty(_defaultValueProperty, value); }
        }

        private static readonly PropertyInfo<SpecialFieldBehaviours> _specialBehavioursProperty = RegisterProperty<SpecialFieldBehaviours>(nameof(SpecialBehaviours));
        public SpecialFieldBehaviours SpecialBehaviours
        {
            get { return GetProperty(_specialBehavioursProperty); }
            set { SetProperty(_specialBehavioursProperty, value); }
        }

        private static readonly PropertyInfo<bool> _isRequiredProperty = RegisterProperty<bool> (nameof(IsRequired));
        public bool IsRequired
        {
            get { return GetProperty(_isRequiredProperty); }
            set { SetProperty(_isRequiredProperty, value); }
        }

        private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int> (nameof(Sequence));
        /// <summary>
        /// The setter is internal and goes through SetProperty, so a sequence change made by the
        /// owning list's reorder methods marks the field dirty and is written on the next update.
        /// </summary>
        public int Sequence
        {
            get { return GetProperty(_sequenceProperty); }
            internal set { SetProperty(_sequenceProperty, value); }
        }

        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime> (nameof(CreatedAt));
        [Required]
        public DateTime CreatedAt
        {
            get { return GetProperty(_createdAtProperty); }
        }

        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string> (nameof(CreatedBy));
        [Required]
        public string CreatedBy
        {
            get { return GetProperty(_createdByProperty); }
            set { SetProperty(_createdByProperty, value); }
        }

        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime> (nameof(UpdatedAt));
        [Required]
        public DateTime UpdatedAt
        {
            get { return GetProperty(_updatedAtProperty); }
        }

        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string> (nameof(UpdatedBy));
        [Required]
        public string UpdatedBy
        {
            get { return GetProperty(_updatedByProperty); }
            set { SetProperty(_updatedByProperty, value); }
        }

        #endregion


        /// <summary>
        /// Called by the owning list just after a new item is added. FieldId and OriginalFieldId
        /// get the negated sequence, so sequence 4 gives id -4. New fields in one list get distinct
        /// provisional ids while their sequences differ, until an insert replaces FieldId with the
        /// repository's value.
        /// </summary>
        internal void Initialise(int initialSequence)
        {
            LoadProperty(_sequenceProperty, initialSequence);
            LoadProperty(_fieldIdProperty, -initialSequence);
            LoadProperty(_originalFieldIdProperty, -initialSequence);
        }

        #region Private Constructor

        /// <summary>
        /// The FieldEdit type is meant to be managed by the <see cref="FieldEdits"/> class.
        /// This constructor is set as "private" to prevent application code from calling
        /// the constructor directly.
        /// </summary>
        private FieldEdit()
        {
            // require use of factory method
        }

        #endregion

        #region Business Rules

        /// <summary>
        /// Only the base rules apply; in CSLA these include rules built from the DataAnnotations
        /// attributes on the properties, such as Required and MaxLength.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }


        #endregion

        #region Object Authorization

        /// <summary>
        /// Adds the object authorization rules.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
        }

        #endregion

        #region DataPortal Hooks

        /// <summary>
        /// Called when creating a new FieldEdit in the DataPortal.
        /// </summary>
        [CreateChild]
        private Task DataPortal_Create([Inject] IFieldRepository repository)
        {
            // The repository is not used during create; this check only rejects a missing
            // injection.
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
            
            // Defaults are written with LoadProperty inside BypassPropertyChecks, so no rule runs
            // per property. A new field starts as a required String with length 50.
            using (BypassPropertyChecks)
            {
                // With no signed-in identity both user names are null, and the Required attributes
                // on CreatedBy and UpdatedBy then report them as broken when CheckRules runs.
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                // Local time from DateTime.Now; on insert, the CreatedAt and UpdatedAt values in
                // the DTO the repository returns replace these.
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
                LoadProperty(_dataTypeProperty, DataTypes.String);
                LoadProperty(_dataLengthProperty, 50);
                LoadProperty(_isRequiredProperty, true);
            }

            // Runs every rule once after the bulk load, since LoadProperty bypasses them, so
            // broken rules show before the user edits anything.
            BusinessRules.CheckRules();

            return Task.CompletedTask;
        }

        /// <summary>
        /// Loads a FieldEdit from the database, based on given criteria.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChild(FieldDTO data)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Copies every DTO value, putting FieldId into both FieldId and OriginalFieldId, then
        /// checks all rules. The work is synchronous and a completed task is returned.
        /// </summary>
        private Task LoadObjectAsync(FieldDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_fieldIdProperty, data.FieldId);
                LoadProperty(_originalFieldIdProperty, data.FieldId);
                LoadProperty(_dataStructureIdProperty, data.DataStructureId);
                LoadProperty(_fieldNameProperty, data.FieldName);
                LoadProperty(_dataTypeProperty, data.DataTypeId);
                LoadProperty(_isUnlimitedLengthProperty, data.IsUnlimitedLength);
                LoadProperty(_dataLengthProperty, data.DataLength);
                LoadProperty(_defaultValueProperty, data.DefaultValue);
                LoadProperty(_specialBehavioursProperty, data.SpecialBehaviours);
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
        /// Called when inserting a new Field object in the database.
        /// </summary>
        /// <param name="parent"></param>
        [InsertChild]
        private void DataPortal_Insert(DataStructureEdit parent, [Inject] IFieldRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // The parent's DataStructureId is copied in first, so the DTO built next carries the
            // link to its data structure.
            LoadProperty(_dataStructureIdProperty, parent.DataStructureId);

            var dto = LoadDTO();
            // Of the DTO the repository returns, only FieldId, CreatedAt and UpdatedAt are taken
            // back; every other value on the object stays as it was sent.
            dto = repository.Insert(dto);
            LoadObjectChanges(dto);
            // Lets CSLA update any child objects held in managed properties, after the row is
            // written and FieldId holds the repository's id.
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Called when updating a Field object in the database.
        /// </summary>
        [UpdateChild]
        private void DataPortal_Update(DataStructureEdit parent, [Inject] IFieldRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // A field whose own properties are unchanged is not sent to the repository, but
            // UpdateChildren still runs in either case.
            if (IsSelfDirty)
            {
                var dto = LoadDTO();
                dto = repository.Update(dto);
                LoadObjectChanges(dto);
            }

            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Maps the managed properties to a FieldDTO and turns the two enums into numbers: DataType
        /// as short, SpecialBehaviours as int. Values are read with ReadProperty, so no
        /// authorization applies.
        /// </summary>
        private FieldDTO LoadDTO()
        {
            var retVal = new FieldDTO()
            {
                FieldId = ReadProperty(_fieldIdProperty),
                DataStructureId = ReadProperty(_dataStructureIdProperty),
                FieldName = ReadProperty(_fieldNameProperty),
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

            return retVal;
        }

        /// <summary>
        /// Takes back only the values the repository sets on write, bypassing property checks;
        /// OriginalFieldId is left unchanged.
        /// </summary>
        private void LoadObjectChanges(FieldDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_fieldIdProperty, data.FieldId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// Self-deletes the Field object from database.
        /// </summary>
        /// <param name="parent"></param>
        [DeleteSelfChild]
        private void DataPortal_DeleteSelf(DataStructureEdit parent, [Inject] IFieldRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // Deletes by the id currently held, which for a fetched or inserted field is the
            // repository's id, not the provisional negative one.
            var fieldId = ReadProperty(_fieldIdProperty);

            repository.Delete(fieldId);
        }

        #endregion
    }
}
