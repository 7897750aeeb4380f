/*
 * A CSLA editable child object for one member of a template batch. It holds its own scalar fields,
 * a nested list of further members of the same type, and a list of property overrides. Create and
 * fetch load fields inside BypassPropertyChecks and then run rules, and fetch recurses through the
 * nested DTOs. On save, the parent, either a batch or another member, picks the matching insert,
 * update or delete-self overload. Each overload copies the parent's ids in, maps state to a DTO,
 * calls the repository and writes back generated values. Only then does it cascade to the child
 * lists, so they can read this member's new id.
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
    /// Members form a tree: each entry in BatchMembers is another instance of this type, saved with
    /// this instance passed as its parent. The overloads taking a member as parent exist for that
    /// case.
    /// </summary>
    [Serializable]
    public class ArtefactSetTemplateBatchMemberEdit : BusinessBase<ArtefactSetTemplateBatchMemberEdit>
    {
        /// <summary>
        /// Read-only and only set through LoadProperty, either from a fetched DTO or from the
        /// repository's result after insert. A newly created member keeps the int default of 0
        /// until then.
        /// </summary>
        public int ArtefactSetTemplateBatchMemberId
        {
            get { return GetProperty(_artefactSetTemplateBatchMemberIdProperty); }
        }

        /// <summary>
        /// Base AddBusinessRules registers these attributes as rules, so CheckRules evaluates them.
        /// Failures land in BrokenRulesCollection, which the validation extension reports.
        /// </summary>
        [Required]
        [MaxLength(100)]
        [CharacterSet("TemplateCode")]
        public string ArtefactSetTemplateBatchMemberCode
        {
            get { return GetProperty(_artefactSetTemplateBatchMemberCodeProperty); }
            set { SetProperty(_artefactSetTemplateBatchMemberCodeProperty, value); }
        }

        /// <summary>
        /// Overwritten from the parent on every insert, so a value set before the first save is
        /// replaced. Updates under a batch leave it as it is.
        /// </summary>
        public int ArtefactSetTemplateBatchId
        {
            get { return GetProperty(_artefactSetTemplateBatchIdProperty); }
            set { SetProperty(_artefactSetTemplateBatchIdProperty, value); }
        }

        /// <summary>
        /// Filled only when the parent is another member, on both insert and update. Under a batch
        /// it stays as loaded, which for a created member is 0.
        /// </summary>
        public int ParentArtefactSetTemplateBatchMemberId
        {
            get { return GetProperty(_parentArtefactSetTemplateBatchMemberIdProperty); }
            set { SetProperty(_parentArtefactSetTemplateBatchMemberIdProperty, value); }
        }

        public int ArtefactTemplateId
        {
            get { return GetProperty(_artefactTemplateIdProperty); }
            set { SetProperty(_artefactTemplateIdProperty, value); }
        }

        [MaxLength(1000)]
        public string ArtefactNameTemplate
        {
            get { return GetProperty(_artefactNameTemplateProperty); }
            set { SetProperty(_artefactNameTemplateProperty, value); }
        }

        public bool EditDuringCreation
        {
            get { return GetProperty(_editDuringCreationProperty); }
            set { SetProperty(_editDuringCreationProperty, value); }
        }

        public int Sequence
        {
            get { return GetProperty(_sequenceProperty); }
            set { SetProperty(_sequenceProperty, value); }
        }

        public bool IsActive
        {
            get { return GetProperty(_isActiveProperty); }
            set { SetProperty(_isActiveProperty, value); }
        }

        /// <summary>
        /// Set to local DateTime.Now on create, then replaced by the repository's value after
        /// insert or update.
        /// </summary>
        [Required]
        public DateTime CreatedAt
        {
            get { return GetProperty(_createdAtProperty); }
        }

        /// <summary>
        /// Defaults to the current identity's name on create. With no user or identity, that value
        /// is null and the Required rule breaks.
        /// </summary>
        [Required]
        public string CreatedBy
        {
            get { return GetProperty(_createdByProperty); }
            set { SetProperty(_createdByProperty, value); }
        }

        [Required]
        public DateTime UpdatedAt
        {
            get { return GetProperty(_updatedAtProperty); }
        }

        [Required]
        public string UpdatedBy
        {
            get { return GetProperty(_updatedByProperty); }
            set { SetProperty(_updatedByProperty, value); }
        }

        /// <summary>
        /// Empty after create, filled from the DTO's Children on fetch. Saved through
        /// FieldManager.UpdateChildren, not through LoadDTO.
        /// </summary>
        public ArtefactSetTemplateBatchMemberEdits BatchMembers
        {
            get { return ReadProperty(_artefactSetTemplateBatchMemberEditsProperty); }
        }

        /// <summary>
        /// Fetched by this member's id, and saved together with BatchMembers when UpdateChildren
        /// runs.
        /// </summary>
        public ArtefactSetTemplateBatchMemberPropertyOverrideEdits PropertyOverrides
        {
            get { return ReadProperty(_propertyOverrideEditsProperty); }
        }

        /// <summary>
        /// Private, so instances come only through the data portal's create and fetch methods.
        /// </summary>
        private ArtefactSetTemplateBatchMemberEdit() { }

        /// <summary>
        /// Adds no rules of its own; the data annotation rules come from the base call.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }

        /// <summary>
        /// No per-type authorization rules are added. The attribute keeps this method out of editor
        /// completion lists.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        { }

        /// <summary>
        /// Stamps both audit pairs with the current user and local time and gives the member empty
        /// child lists. It then checks rules, so a new member with no code starts out invalid.
        /// </summary>
        [CreateChild]
        private Task DataPortal_CreateAsync([Inject] IArtefactSetTemplateBatchMemberRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            using (BypassPropertyChecks)
            {
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
                LoadProperty(_artefactSetTemplateBatchMemberEditsProperty, DataPortal.CreateChild<ArtefactSetTemplateBatchMemberEdits>());
                LoadProperty(_propertyOverrideEditsProperty, DataPortal.CreateChild<ArtefactSetTemplateBatchMemberPropertyOverrideEdits>());
            }

            // Evaluates the Required, MaxLength and CharacterSet rules now, so broken-rule state
            // is correct before any edit is made.
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Receives a DTO already read by the owning list, so this method makes no repository call
        /// of its own.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(ArtefactSetTemplateBatchMemberDTO data, [Inject] IArtefactSetTemplateBatchMemberRepository repository)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// The using block stays open across both awaits, so the child lists are loaded with
        /// property checks still bypassed. Rules run once at the end, after every field and child
        /// is in place.
        /// </summary>
        private async Task LoadObjectAsync(ArtefactSetTemplateBatchMemberDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactSetTemplateBatchMemberIdProperty, data.ArtefactSetTemplateBatchMemberId);
                LoadProperty(_artefactSetTemplateBatchMemberCodeProperty, data.ArtefactSetTemplateBatchMemberCode);
                LoadProperty(_artefactSetTemplateBatchIdProperty, data.ArtefactSetTemplateBatchId);
                LoadProperty(_parentArtefactSetTemplateBatchMemberIdProperty, data.ParentArtefactSetTemplateBatchMemberId);
                LoadProperty(_artefactTemplateIdProperty, data.ArtefactTemplateId);
                LoadProperty(_artefactNameTemplateProperty, data.ArtefactNameTemplate);
                LoadProperty(_editDuringCreationProperty, data.EditDuringCreation);
                LoadProperty(_isActiveProperty, data.IsActive);
                LoadProperty(_sequenceProperty, data.Sequence);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);

                // Recurses: the list's DTO overload fetches one member per nested DTO, and each of
                // those repeats this method for its own Children. Children must not be null,
                // because the list enumerates it directly.
                var children = await DataPortal.FetchChildAsync<ArtefactSetTemplateBatchMemberEdits>(data.Children);
                LoadProperty(_artefactSetTemplateBatchMemberEditsProperty, children);

                // The overrides list is fetched by this member's id, read from the DTO. A created
                // member never reaches this line.
                var propertyOverrides = await DataPortal.FetchChildAsync<ArtefactSetTemplateBatchMemberPropertyOverrideEdits>(data.ArtefactSetTemplateBatchMemberId);
                LoadProperty(_propertyOverrideEditsProperty, propertyOverrides);
            }

            BusinessRules.CheckRules();
        }

        /// <summary>
        /// Insert under a batch. The batch id is copied first so the DTO carries it. The repository
        /// returns the stored row, whose id and timestamps are written back before children are
        /// saved.
        /// </summary>
        [InsertChild]
        private void DataPortal_Insert(ArtefactSetTemplateBatchEdit parent, [Inject] IArtefactSetTemplateBatchMemberRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            LoadProperty(_artefactSetTemplateBatchIdProperty, parent.ArtefactSetTemplateBatchId);

            // Get DTO and insert batch member.
            var dto = LoadDTO();
            // Only the id, CreatedAt and UpdatedAt are taken from the returned DTO; the other
            // fields keep their local values.
            dto = repository.Insert(dto);

            LoadObjectChanges(dto);

            // Must follow LoadObjectChanges: nested members' insert overload reads
            // ArtefactSetTemplateBatchMemberId from this parent, and would otherwise get 0.
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Insert under another member: both ids come from the parent, so a whole subtree shares
        /// one batch id. Example: a parent with id 42 in batch 7 gives this child batch 7 and
        /// parent 42.
        /// </summary>
        [InsertChild]
        private void DataPortal_Insert(ArtefactSetTemplateBatchMemberEdit parent, [Inject] IArtefactSetTemplateBatchMemberRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            LoadProperty(_artefactSetTemplateBatchIdProperty, parent.ArtefactSetTemplateBatchId);
            LoadProperty(_parentArtefactSetTemplateBatchMemberIdProperty, parent.ArtefactSetTemplateBatchMemberId);

            // Get DTO and insert batch member.
            var dto = LoadDTO();
            dto = repository.Insert(dto);

            LoadObjectChanges(dto);

            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// The row is written only when this member's own fields changed. Children are updated
        /// either way, because a clean member can still have dirty descendants.
        /// </summary>
        [UpdateChild]
        private void DataPortal_Update(ArtefactSetTemplateBatchEdit parent, [Inject] IArtefactSetTemplateBatchMemberRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            if (IsSelfDirty)
            {
                // Get DTO and update batch member.
                var dto = LoadDTO();
                dto = repository.Update(dto);

                LoadObjectChanges(dto);
            }

            // Cascades inserts, updates and deletions to BatchMembers and PropertyOverrides,
            // passing this member as their parent.
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// The parent member id is loaded before the dirty check, so any row written carries the
        /// current parent's id. The batch id isn't refreshed here.
        /// </summary>
        [UpdateChild]
        private void DataPortal_Update(ArtefactSetTemplateBatchMemberEdit parent, [Inject] IArtefactSetTemplateBatchMemberRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            LoadProperty(_parentArtefactSetTemplateBatchMemberIdProperty, parent.ArtefactSetTemplateBatchMemberId);

            if (IsSelfDirty)
            {
                // Get DTO and update batch member.
                var dto = LoadDTO();
                dto = repository.Update(dto);

                LoadObjectChanges(dto);
            }

            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Maps every scalar field read through ReadProperty, which skips authorization checks.
        /// Neither child list is included; they are saved separately.
        /// </summary>
        private ArtefactSetTemplateBatchMemberDTO LoadDTO()
        {
            return new ArtefactSetTemplateBatchMemberDTO
            {
                ArtefactSetTemplateBatchMemberId = ReadProperty(_artefactSetTemplateBatchMemberIdProperty),
                ArtefactSetTemplateBatchMemberCode = ReadProperty(_artefactSetTemplateBatchMemberCodeProperty),
                ArtefactSetTemplateBatchId = ReadProperty(_artefactSetTemplateBatchIdProperty),
                ParentArtefactSetTemplateBatchMemberId = ReadProperty(_parentArtefactSetTemplateBatchMemberIdProperty),
                ArtefactTemplateId = ReadProperty(_artefactTemplateIdProperty),
                ArtefactNameTemplate = ReadProperty(_artefactNameTemplateProperty),
                EditDuringCreation = ReadProperty(_editDuringCreationProperty),
                IsActive = ReadProperty(_isActiveProperty),
                Sequence = ReadProperty(_sequenceProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty)
            };
        }

        /// <summary>
        /// Copies back only the values the repository assigns: the id and both timestamps.
        /// CreatedBy and UpdatedBy keep their local values.
        /// </summary>
        private void LoadObjectChanges(ArtefactSetTemplateBatchMemberDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactSetTemplateBatchMemberIdProperty, data.ArtefactSetTemplateBatchMemberId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// Deletes by this member's id alone. The parent argument only selects this overload and
        /// isn't read.
        /// </summary>
        [DeleteSelfChild]
        private void DataPortal_DeleteSelf(ArtefactSetTemplateBatchEdit parent, [Inject] IArtefactSetTemplateBatchMemberRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            int id = ReadProperty(_artefactSetTemplateBatchMemberIdProperty);
            repository.Delete(id);
        }

        [DeleteSelfChild]
        private void DataPortal_DeleteSelf(ArtefactSetTemplateBatchMemberEdit parent, [Inject] IArtefactSetTemplateBatchMemberRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            int id = ReadProperty(_artefactSetTemplateBatchMemberIdProperty);
            repository.Delete(id);
        }

        /// <summary>
        /// RegisterProperty with nameof ties each managed field to its public property;
        /// GetProperty, SetProperty, ReadProperty and LoadProperty all go through these.
        /// </summary>
        private static readonly PropertyInfo<int> _artefactSetTemplateBatchMemberIdProperty =
            RegisterProperty<int>(nameof(ArtefactSetTemplateBatchMemberId));

        private static readonly PropertyInfo<string> _artefactSetTemplateBatchMemberCodeProperty =
            RegisterProperty<string>(nameof(ArtefactSetTemplateBatchMemberCode));

        private static readonly PropertyInfo<int> _artefactSetTemplateBatchIdProperty =
            RegisterProperty<int>(nameof(ArtefactSetTemplateBatchId));

        private static readonly PropertyInfo<int> _parentArtefactSetTemplateBatchMemberIdProperty =
            RegisterProperty<int>(nameof(ParentArtefactSetTemplateBatchMemberId));

        private static readonly PropertyInfo<int> _artefactTemplateIdProperty =
            RegisterProperty<int>(nameof(ArtefactTemplateId));

        private static readonly PropertyInfo<string> _artefactNameTemplateProperty =
            RegisterProperty<string>(nameof(ArtefactNameTemplate));

        private static readonly PropertyInfo<bool> _editDuringCreationProperty =
            RegisterProperty<bool>(nameof(EditDuringCreation));

        private static readonly PropertyInfo<int> _sequenceProperty =
            RegisterProperty<int>(nameof(Sequence));

        private static readonly PropertyInfo<bool> _isActiveProperty =
            RegisterProperty<bool>(nameof(IsActive));

        private static readonly PropertyInfo<DateTime> _createdAtProperty =
            RegisterProperty<DateTime>(nameof(CreatedAt));

        private static readonly PropertyInfo<string> _createdByProperty =
            RegisterProperty<string>(nameof(CreatedBy));

        private static readonly PropertyInfo<DateTime> _updatedAtProperty =
            RegisterProperty<DateTime>(nameof(UpdatedAt));

        private static readonly PropertyInfo<string> _updatedByProperty =
            RegisterProperty<string>(nameof(UpdatedBy));

        /// <summary>
        /// The child list fields are registered like the scalar ones, so the field manager tracks
        /// their dirty and valid state and UpdateChildren reaches them.
        /// </summary>
        private static readonly PropertyInfo<ArtefactSetTemplateBatchMemberPropertyOverrideEdits> _propertyOverrideEditsProperty =
            RegisterProperty<ArtefactSetTemplateBatchMemberPropertyOverrideEdits>(nameof(PropertyOverrides));

        private static readonly PropertyInfo<ArtefactSetTemplateBatchMemberEdits> _artefactSetTemplateBatchMemberEditsProperty =
            RegisterProperty<ArtefactSetTemplateBatchMemberEdits>(nameof(BatchMembers));

        /// <summary>
        /// Carries a single member id as a CSLA criteria object. Its registered property belongs to
        /// Criteria and is separate from the outer class's field of the same name.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            public Criteria(int artefactSetTemplateBatchMemberId)
            {
                ArtefactSetTemplateBatchMemberId = artefactSetTemplateBatchMemberId;
            }

            public int ArtefactSetTemplateBatchMemberId
            {
                get { return ReadProperty(_artefactSetTemplateBatchMemberIdProperty); }
                private set { LoadProperty(_artefactSetTemplateBatchMemberIdProperty, value); }
            }

            private static readonly PropertyInfo<int> _artefactSetTemplateBatchMemberIdProperty =
                RegisterProperty<int>(nameof(ArtefactSetTemplateBatchMemberId));
        }
    }
}
