/*
 * Holds one editable override record, a property name and an optional default value template
 * linked to a batch member by id, and moves it to and from a repository as a CSLA child object.
 * The parent and the list class drive the data portal. Create stamps the audit fields. Fetch
 * copies a DTO into the fields. Insert and update build a DTO, hand it to the repository and copy
 * back the generated id and timestamps. Delete-self removes the row by id. Loads bypass the
 * property checks, so the rules are run once explicitly afterwards.
 */
using Csla;
using CalneDor.Core.Templating.DataAccess;
using CalneDor.Validation.Core;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating
{
    /// <summary>
    /// A batch member property override
    /// </summary>
    [Serializable]
    public class ArtefactSetTemplateBatchMemberPropertyOverrideEdit : BusinessBase<ArtefactSetTemplateBatchMemberPropertyOverrideEdit>
    {
        /// <summary>
        /// Registered property metadata, one per public property. In this class every value is
        /// stored through these: the public members use GetProperty and SetProperty, and the data
        /// access methods use LoadProperty and ReadProperty.
        /// </summary>
        private static readonly PropertyInfo<int> _artefactSetTemplateBatchMemberPropertyOverrideIdProperty = RegisterProperty<int>(nameof(ArtefactSetTemplateBatchMemberPropertyOverrideId));
        private static readonly PropertyInfo<int> _artefactSetTemplateBatchMemberIdProperty = RegisterProperty<int>(nameof(ArtefactSetTemplateBatchMemberId));
        private static readonly PropertyInfo<string> _propertyNameProperty = RegisterProperty<string>(nameof(PropertyName));
        private static readonly PropertyInfo<string> _defaultValueTemplateProperty = RegisterProperty<string>(nameof(DefaultValueTemplate));
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));

        /// <summary>
        /// The identifier
        /// </summary>
        public int ArtefactSetTemplateBatchMemberPropertyOverrideId => GetProperty(_artefactSetTemplateBatchMemberPropertyOverrideIdProperty);

        /// <summary>
        /// The artefact set template batch member the override is associated with
        /// </summary>
        public int ArtefactSetTemplateBatchMemberId
        {
            get => GetProperty(_artefactSetTemplateBatchMemberIdProperty);
            // SetProperty runs the property's rules and marks the object dirty, unlike the
            // LoadProperty calls in the data access methods.
            set => SetProperty(_artefactSetTemplateBatchMemberIdProperty, value);
        }

        /// <summary>
        /// The name of the property being overridden
        /// </summary>
        [Required]
        [MaxLength(100)]
        [CharacterSet("LatinFreeText")]
        public string PropertyName
        {
            get => GetProperty(_propertyNameProperty);
            set => SetProperty(_propertyNameProperty, value);
        }

        /// <summary>
        /// The default value template
        /// </summary>
        public string? DefaultValueTemplate
        {
            get => GetProperty(_defaultValueTemplateProperty);
            set => SetProperty(_defaultValueTemplateProperty, value);
        }

        /// <summary>
        /// The date/time the record was created
        /// </summary>
        [Required]
        public DateTime CreatedAt => GetProperty(_createdAtProperty);

        /// <summary>
        /// The id/name of the user that created the record
        /// </summary>
        [Required]
        public string CreatedBy
        {
            get => GetProperty(_createdByProperty);
            set => SetProperty(_createdByProperty, value);
        }

        /// <summary>
        /// The date/time the record was updated
        /// </summary>
        [Required]
        public DateTime UpdatedAt => GetProperty(_updatedAtProperty);

        /// <summary>
        /// The id/name of the user that last updated the record
        /// </summary>
        [Required]
        public string UpdatedBy
        {
            get => GetProperty(_updatedByProperty);
            set => SetProperty(_updatedByProperty, value);
        }

        /// <summary>
        /// Private, so instances come only through the data portal as a child that is created or
        /// fetched.
        /// </summary>
        private ArtefactSetTemplateBatchMemberPropertyOverrideEdit()
        {
        }

        /// <summary>
        /// Adds common business rules for the type
        /// </summary>
        protected override void AddBusinessRules()
        {
            // The base call registers the rules taken from the data annotation attributes on the
            // properties, such as Required and MaxLength. No other rules are added here.
            base.AddBusinessRules();
        }

        /// <summary>
        /// Adds the object authorization rules.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
        }

        #region Data Access

        /// <summary>
        /// Runs when a new child is created. It stamps both user names from the current principal
        /// and both times from local DateTime.Now. If there is no signed-in identity the names load
        /// as null, and the Required rules on CreatedBy and UpdatedBy then fail at CheckRules.
        /// </summary>
        [CreateChild]
        private Task DataPortal_CreateAsync()
        {
            // BypassPropertyChecks lets these loads skip authorization and rule checks, so no rule
            // fires per field.
            using (BypassPropertyChecks)
            {
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
            }

            // Rules run here because LoadProperty raised none. PropertyName is not loaded, so its
            // Required rule stays broken until a value is set.
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Fills the object from a DTO that the list has already read, so no repository call is
        /// made here.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(ArtefactSetTemplateBatchMemberPropertyOverrideDTO data, [Inject] IArtefactSetTemplateBatchMemberPropertyOverrideRepository repository)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Copies all eight fields from the DTO, then checks rules so the broken-rule state matches
        /// the loaded data. A null DTO would throw on the first field read.
        /// </summary>
        private Task LoadObjectAsync(ArtefactSetTemplateBatchMemberPropertyOverrideDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactSetTemplateBatchMemberPropertyOverrideIdProperty, data.ArtefactSetTemplateBatchMemberPropertyOverrideId);
                LoadProperty(_artefactSetTemplateBatchMemberIdProperty, data.ArtefactSetTemplateBatchMemberId);
                LoadProperty(_propertyNameProperty, data.PropertyName);
                LoadProperty(_defaultValueTemplateProperty, data.DefaultValueTemplate);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);
            }

            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs when the parent saves and this child is new. The foreign key is copied from the
        /// parent before the DTO is built, so the inserted row is linked to that batch member.
        /// LoadProperty sets it without marking the object dirty or running rules.
        /// </summary>
        [InsertChild]
        private void DataPortal_Insert(ArtefactSetTemplateBatchMemberEdit parent, [Inject] IArtefactSetTemplateBatchMemberPropertyOverrideRepository repository)
        {
            if (repository is null) { throw new ArgumentNullException(nameof(repository)); }

            LoadProperty(_artefactSetTemplateBatchMemberIdProperty, parent.ArtefactSetTemplateBatchMemberId);

            var dto = LoadDTO();
            // The repository returns a DTO, but only the generated id and the timestamps are taken
            // from it.
            dto = repository.Insert(dto);
            LoadObjectChanges(dto);
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Runs on the parent's save for an existing child. The repository is called only when this
        /// object's own fields changed; otherwise it goes straight on to the children.
        /// </summary>
        [UpdateChild]
        private void DataPortal_Update(ArtefactSetTemplateBatchMemberEdit parent, [Inject] IArtefactSetTemplateBatchMemberPropertyOverrideRepository repository)
        {
            if (repository is null) { throw new ArgumentNullException(nameof(repository)); }

            if (IsSelfDirty)
            {
                var dto = LoadDTO();
                dto = repository.Update(dto);
                LoadObjectChanges(dto);
            }
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Snapshots every field into a new DTO with ReadProperty, which skips authorization checks
        /// on each property.
        /// </summary>
        private ArtefactSetTemplateBatchMemberPropertyOverrideDTO LoadDTO()
        {
            return new ArtefactSetTemplateBatchMemberPropertyOverrideDTO
            {
                ArtefactSetTemplateBatchMemberPropertyOverrideId = ReadProperty(_artefactSetTemplateBatchMemberPropertyOverrideIdProperty),
                ArtefactSetTemplateBatchMemberId = ReadProperty(_artefactSetTemplateBatchMemberIdProperty),
                PropertyName = ReadProperty(_propertyNameProperty),
                DefaultValueTemplate = ReadProperty(_defaultValueTemplateProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty)
            };
        }

        /// <summary>
        /// Takes back only the id and the two timestamps. PropertyName, DefaultValueTemplate and
        /// both user names keep their in-memory values, so anything the repository changes in those
        /// is not reflected in the object.
        /// </summary>
        private void LoadObjectChanges(ArtefactSetTemplateBatchMemberPropertyOverrideDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactSetTemplateBatchMemberPropertyOverrideIdProperty, data.ArtefactSetTemplateBatchMemberPropertyOverrideId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// Runs when the parent saves and this child has been marked for deletion. It deletes by
        /// the stored id alone.
        /// </summary>
        [DeleteSelfChild]
        private void DataPortal_DeleteSelf(ArtefactSetTemplateBatchMemberEdit parent, [Inject] IArtefactSetTemplateBatchMemberPropertyOverrideRepository repository)
        {
            if (repository is null) { throw new ArgumentNullException(nameof(repository)); }
            
            int artefactSetTemplateBatchMemberPropertyOverrideId = ReadProperty(_artefactSetTemplateBatchMemberPropertyOverrideIdProperty);
            repository.Delete(artefactSetTemplateBatchMemberPropertyOverrideId);
        }

        #endregion
    }
}
