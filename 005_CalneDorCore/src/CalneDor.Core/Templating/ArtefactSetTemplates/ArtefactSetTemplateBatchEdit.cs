/*
 * Editable CSLA child object for one batch within a set template. It holds code, name,
 * description, flags, order and audit fields, plus a child list of batch members. The data portal
 * creates it fresh or loads it from a DTO passed by its parent list. It inserts, updates or
 * deletes it through IArtefactSetTemplateBatchRepository, mapping fields to and from
 * ArtefactSetTemplateBatchDTO. After each save, only the database-assigned id and timestamps are
 * copied back. An extension method walks the object and its members to collect validation failure
 * text.
 */
using Csla;
using CalneDor.Core.Templating.DataAccess;
using CalneDor.Validation.Core;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating
{
    [Serializable]
    public class ArtefactSetTemplateBatchEdit : BusinessBase<ArtefactSetTemplateBatchEdit>
    {
        #region  Properties

        /// <summary>
        /// There is no public setter: the id is only loaded from a fetched DTO or from the
        /// repository result after an insert.
        /// </summary>
        private static readonly PropertyInfo<int> _artefactSetTemplateBatchIdProperty = RegisterProperty<int>(nameof(ArtefactSetTemplateBatchId));
        public int ArtefactSetTemplateBatchId
        {
            get { return GetProperty(_artefactSetTemplateBatchIdProperty); }
        }

        private static readonly PropertyInfo<string> _artefactSetTemplateBatchCodeProperty = RegisterProperty<string>(nameof(ArtefactSetTemplateBatchCode));
        /// <summary>
        /// The Required, length and character-set attributes become validation rules through the
        /// base AddBusinessRules call; "TemplateCode" and "LatinFreeText" name sets from
        /// CalneDor.Validation.Core.
        /// </summary>
        [Required]
        [MaxLength(100)]
        [CharacterSet("TemplateCode")]
        public string ArtefactSetTemplateBatchCode
        {
            get { return GetProperty(_artefactSetTemplateBatchCodeProperty); }
            set { SetProperty(_artefactSetTemplateBatchCodeProperty, value); }
        }

        private static readonly PropertyInfo<string> _artefactSetTemplateBatchNameProperty = RegisterProperty<string>(nameof(ArtefactSetTemplateBatchName));
        [Required]
        [MaxLength(100)]
        [CharacterSet("LatinFreeText")]
        public string ArtefactSetTemplateBatchName
        {
            get { return GetProperty(_artefactSetTemplateBatchNameProperty); }
            set { SetProperty(_artefactSetTemplateBatchNameProperty, value); }
        }

        private static readonly PropertyInfo<string> _artefactSetTemplateBatchDescriptionProperty = RegisterProperty<string>(nameof(ArtefactSetTemplateBatchDescription));
        [MaxLength(250)]
        [CharacterSet("LatinFreeText")]
        public string ArtefactSetTemplateBatchDescription
        {
            get { return GetProperty(_artefactSetTemplateBatchDescriptionProperty); }
            set { SetProperty(_artefactSetTemplateBatchDescriptionProperty, value); }
        }

        private static readonly PropertyInfo<int> _artefactSetTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactSetTemplateId));
        public int ArtefactSetTemplateId
        {
            get { return GetProperty(_artefactSetTemplateIdProperty); }
            set { SetProperty(_artefactSetTemplateIdProperty, value); }
        }

        private static readonly PropertyInfo<bool> _requiresParentProperty = RegisterProperty<bool>(nameof(RequiresParent));
        public bool RequiresParent
        {
            get { return GetProperty(_requiresParentProperty); }
            set { SetProperty(_requiresParentProperty, value); }
        }

        private static readonly PropertyInfo<bool> _requiresDataStructureProperty = RegisterProperty<bool>(nameof(RequiresDataStructure));
        public bool RequiresDataStructure
        {
            get { return GetProperty(_requiresDataStructureProperty); }
            set { SetProperty(_requiresDataStructureProperty, value); }
        }

        private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(nameof(Sequence));
        public int Sequence
        {
            get { return GetProperty(_sequenceProperty); }
            set { SetProperty(_sequenceProperty, value); }
        }

        private static readonly PropertyInfo<bool> _isActiveProperty = RegisterProperty<bool>(nameof(IsActive));
        public bool IsActive
        {
            get { return GetProperty(_isActiveProperty); }
            set { SetProperty(_isActiveProperty, value); }
        }

        /// <summary>
        /// The timestamps are read-only: they are set to DateTime.Now (local time) on create and
        /// replaced by the repository's values after an insert or update.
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
            set { SetProperty(_createdByProperty, value); }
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
            set { SetProperty(_updatedByProperty, value); }
        }

        // Child lists
        private static readonly PropertyInfo<ArtefactSetTemplateBatchMemberEdits> _artefactSetTemplateBatchMemberEditsProperty =
            RegisterProperty<ArtefactSetTemplateBatchMemberEdits>(nameof(BatchMembers));
        /// <summary>
        /// Read through ReadProperty with no setter; the list is attached by the create and fetch
        /// methods.
        /// </summary>
        public ArtefactSetTemplateBatchMemberEdits BatchMembers
        {
            get { return ReadProperty(_artefactSetTemplateBatchMemberEditsProperty); }
        }

        #endregion

        #region Business Rule Setup

        /// <summary>
        /// Keep the base call: CSLA registers the DataAnnotations attributes on the properties as
        /// rules there, and no further rules are added.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }

        /// <summary>
        /// Private, so instances come only from the data portal methods below.
        /// </summary>
        private ArtefactSetTemplateBatchEdit()
        { /* Require use of factory method */ }

        #endregion

        #region Authorisation Rules

        /// <summary>
        /// Hidden from IntelliSense; it adds no authorisation rules, so no object-level access
        /// restriction is set here.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Creates a new unsaved batch. Both audit names come from the current user's identity
        /// (null when there is no user), both timestamps get the local time, and an empty member
        /// list is attached.
        /// </summary>
        [CreateChild]
        private Task DataPortal_CreateAsync([Inject] IArtefactSetTemplateBatchRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // All loads run inside BypassPropertyChecks, and the rules are then checked once
            // together.
            using (BypassPropertyChecks)
            {
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);

                LoadProperty(_artefactSetTemplateBatchMemberEditsProperty, DataPortal.CreateChild<ArtefactSetTemplateBatchMemberEdits>());
            }

            // Runs every rule on the fresh object, so an empty code and name already show as
            // broken Required rules before anything is edited.
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Called with each DTO that the parent list fetched; all field loading happens in
        /// LoadObjectAsync.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(ArtefactSetTemplateBatchDTO data, [Inject] IArtefactSetTemplateBatchRepository repository)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Copies every DTO field, then fetches the member list by this batch's id, so each fetched
        /// batch costs one further child fetch for its members.
        /// </summary>
        private async Task LoadObjectAsync(ArtefactSetTemplateBatchDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactSetTemplateBatchIdProperty, data.ArtefactSetTemplateBatchId);
                LoadProperty(_artefactSetTemplateBatchCodeProperty, data.ArtefactSetTemplateBatchCode);
                LoadProperty(_artefactSetTemplateBatchNameProperty, data.ArtefactSetTemplateBatchName);
                LoadProperty(_artefactSetTemplateBatchDescriptionProperty, data.ArtefactSetTemplateBatchDescription);
                LoadProperty(_artefactSetTemplateIdProperty, data.ArtefactSetTemplateId);
                LoadProperty(_requiresParentProperty, data.RequiresParent);
                LoadProperty(_requiresDataStructureProperty, data.RequiresDataStructure);
                LoadProperty(_isActiveProperty, data.IsActive);
                LoadProperty(_sequenceProperty, data.Sequence);

                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);

                var batchMembers = await DataPortal.FetchChildAsync<ArtefactSetTemplateBatchMemberEdits>(data.ArtefactSetTemplateBatchId);
                LoadProperty(_artefactSetTemplateBatchMemberEditsProperty, batchMembers);
            }

            // Rules are checked after loading, so stored data that breaks a rule, such as an
            // over-long name, is flagged as invalid.
            BusinessRules.CheckRules();
        }

        /// <summary>
        /// Inserts a new batch under its parent template, then saves its members.
        /// </summary>
        [InsertChild]
        private void DataPortal_Insert(ArtefactSetTemplateEdit parent, [Inject] IArtefactSetTemplateBatchRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // This must come before LoadDTO, because the DTO takes ArtefactSetTemplateId from this
            // property; otherwise it holds whatever was set before, 0 for a newly created batch.
            LoadProperty(_artefactSetTemplateIdProperty, parent.ArtefactSetTemplateId);

            var data = LoadDTO();

            // The repository returns a DTO whose id and timestamps LoadObjectChanges copies back;
            // all other fields keep their in-memory values.
            data = repository.Insert(data);
            LoadObjectChanges(data);

            // Children are saved only after the new id has been loaded, so the id is in place
            // before any member is saved.
            FieldManager.UpdateChildren(this);
        }

        [UpdateChild]
        private void DataPortal_Update(ArtefactSetTemplateEdit parent, [Inject] IArtefactSetTemplateBatchRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // Only a change to this object's own fields triggers a repository update; a batch
            // whose members alone changed goes straight to saving the children.
            if (IsSelfDirty)
            {
                var data = LoadDTO();
                data = repository.Update(data);
                LoadObjectChanges(data);  // So that updates from any triggers load back into object
            }
            
            FieldManager.UpdateChildren(this);
        }

        #endregion

        #region DataTransferObject Methods

        /// <summary>
        /// Takes a snapshot of every field into a new DTO for the repository; ReadProperty reads
        /// the values without running authorisation checks.
        /// </summary>
        private ArtefactSetTemplateBatchDTO LoadDTO()
        {
            var result = new ArtefactSetTemplateBatchDTO()
            {
                ArtefactSetTemplateBatchId = ReadProperty(_artefactSetTemplateBatchIdProperty),
                ArtefactSetTemplateBatchCode = ReadProperty(_artefactSetTemplateBatchCodeProperty),
                ArtefactSetTemplateBatchName = ReadProperty(_artefactSetTemplateBatchNameProperty),
                ArtefactSetTemplateBatchDescription = ReadProperty(_artefactSetTemplateBatchDescriptionProperty),
                ArtefactSetTemplateId = ReadProperty(_artefactSetTemplateIdProperty),
                RequiresParent = ReadProperty(_requiresParentProperty),
                RequiresDataStructure = ReadProperty(_requiresDataStructureProperty),
                IsActive = ReadProperty(_isActiveProperty),
                Sequence = ReadProperty(_sequenceProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty),
            };

            return result;
        }

        /// <summary>
        /// Copies back only the values the database assigns (the id and the two timestamps); code,
        /// name and flags stay as edited.
        /// </summary>
        private void LoadObjectChanges(ArtefactSetTemplateBatchDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactSetTemplateBatchIdProperty, data.ArtefactSetTemplateBatchId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        #endregion

        #region DataPortal_Delete 

        /// <summary>
        /// Removes the stored batch by its id.
        /// </summary>
        [DeleteSelfChild]
        private void DataPortal_DeleteSelf(ArtefactSetTemplateEdit parent, [Inject] IArtefactSetTemplateBatchRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            var id = ReadProperty(_artefactSetTemplateBatchIdProperty);
            repository.Delete(id);
        }
        #endregion

        #region  Criteria

        /// <summary>
        /// Carries a batch id as a CSLA criteria object; the id is readable publicly and set only
        /// through the constructor.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            public Criteria(int artefactSetTemplateBatchId)
            {
                ArtefactSetTemplateBatchId = artefactSetTemplateBatchId;
            }

            private static readonly PropertyInfo<int> _artefactSetTemplateBatchIdProperty = RegisterProperty<int>(nameof(ArtefactSetTemplateBatchId));
            public int ArtefactSetTemplateBatchId
            {
                get { return ReadProperty(_artefactSetTemplateBatchIdProperty); }
                private set { LoadProperty(_artefactSetTemplateBatchIdProperty, value); }
            }
        }

        #endregion
    }

    internal static class ArtefactSetTemplateBatchEditExtensions
    {
        /// <summary>
        /// Appends readable validation messages for a batch and its members, and appends nothing
        /// when the batch and all its children are valid.
        /// </summary>
        public static void AppendValidationFailureMessages(this ArtefactSetTemplateBatchEdit batch, StringBuilder builder)
        {
            if (batch == null)
            {
                throw new ArgumentNullException(nameof(batch));
            }

            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            // IsValid covers the batch and its children, so this one check skips the whole tree
            // when nothing is broken.
            if (batch.IsValid)
            {
                return;
            }

            // Writes a heading naming the batch code, then one line for each broken rule's
            // description.
            if (!batch.IsSelfValid)
            {
                builder.AppendLine($"The Set Artefact Template Batch with code '{batch.ArtefactSetTemplateBatchCode}' is invalid.");

                foreach (var ruleState in batch.BrokenRulesCollection)
                {
                    builder.AppendLine(ruleState.Description);
                }
            }

            // Reached whenever something in the tree is invalid, even when the batch itself is
            // valid, so failures in the members alone are still reported.
            batch.BatchMembers.AppendValidationFailureMessages(builder);
        }
    }
}
