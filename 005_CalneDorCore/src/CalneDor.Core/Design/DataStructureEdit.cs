/*
 * Keeps one data structure of a design version as an editable root object that owns two child
 * lists, Fields and Fieldsets. A new structure is built locally with audit defaults, empty child
 * lists and audit fields switched on. A fetch by id loads the row and then both child lists, keyed
 * by the structure's id. Insert or update writes the structure's own row and then saves the child
 * lists in the same transaction. Delete removes the structure by id without loading it first, and
 * no authorization rules are registered.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Csla;
using System.Threading.Tasks;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Validation.Core;
using Csla.Rules;
using Csla.Rules.CommonRules;
using System.ComponentModel;

namespace CalneDor.Core.Design
{
    [Serializable]
    public class DataStructureEdit : BusinessBase<DataStructureEdit>
    {

        /// <summary>
        /// Stays 0 on a new object until an insert, when LoadObjectChanges copies in the id that
        /// the repository returns.
        /// </summary>
        private static readonly PropertyInfo<int> _DataStructureIdProperty = RegisterProperty<int>(nameof(DataStructureId));
        public int DataStructureId { get { return GetProperty(_DataStructureIdProperty); } }

        private static readonly PropertyInfo<int> _DesignVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
        public int DesignVersionId { get { return GetProperty(_DesignVersionIdProperty); } }

        private static readonly PropertyInfo<string> _DataStructureNameProperty = RegisterProperty<string>(nameof(DataStructureName));
        /// <summary>
        /// The name is required, may be up to 128 characters, and must pass the "DataStructureName"
        /// character-set rule, all active through base.AddBusinessRules.
        /// </summary>
        [Required]
        [MaxLength(128)]
        [CharacterSetAttribute("DataStructureName")]
        public string DataStructureName
        {
            get { return GetProperty(_DataStructureNameProperty); }
            set { SetProperty(_DataStructureNameProperty, value); }
        }

        private static readonly PropertyInfo<bool> _ContainsPIIProperty = RegisterProperty<bool>(nameof(ContainsPII));
        public bool ContainsPII
        {
            get { return GetProperty(_ContainsPIIProperty); }
            set { SetProperty(_ContainsPIIProperty, value); }
        }

        private static readonly PropertyInfo<bool> _IncludeAuditFieldsProperty = RegisterProperty<bool>(nameof(IncludeAuditFields));
        public bool IncludeAuditFields
        {
            get { return GetProperty(_IncludeAuditFieldsProperty); }
            set { SetProperty(_IncludeAuditFieldsProperty, value); }
        }

        private static readonly PropertyInfo<DateTime> _CreatedAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        [Required]
        public DateTime CreatedAt { get { return GetProperty(_CreatedAtProperty); } }

        private static readonly PropertyInfo<string> _CreatedByProperty = RegisterProperty<string>(nameof(CreatedBy));
        [Required]
        public string CreatedBy { get { return GetProperty(_CreatedByProperty); } set { SetProperty(_CreatedByProperty, value); } }

        private static readonly PropertyInfo<DateTime> _UpdatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        [Required]
        public DateTime UpdatedAt { get { return GetProperty(_UpdatedAtProperty); } }

        private static readonly PropertyInfo<string> _UpdatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
        [Required]
        public string UpdatedBy { get { return GetProperty(_UpdatedByProperty); } set { SetProperty(_UpdatedByProperty, value); } }

        /// <summary>
        /// ReadProperty skips authorization checks. There is no setter; the list is assigned only
        /// by LoadProperty on create and fetch, and callers add items through it.
        /// </summary>
        private static readonly PropertyInfo<FieldEdits> _FieldsProperty = RegisterProperty<FieldEdits>(nameof(Fields));
        public FieldEdits Fields
        {
            get { return ReadProperty(_FieldsProperty); }
        }

        private static readonly PropertyInfo<FieldsetEdits> _FieldsetsProperty = RegisterProperty<FieldsetEdits>(nameof(Fieldsets));
        public FieldsetEdits Fieldsets
        {
            get { return ReadProperty(_FieldsetsProperty); }
        }

        /// <summary>
        /// Being private, the constructor leaves the static factory methods and the data portal as
        /// the only way to get an instance.
        /// </summary>
        private DataStructureEdit() { /* Required by MobileFormatter */ }

        /// <summary>
        /// CreateCriteria is a separate type from Criteria, so the design version id given here
        /// reaches DataPortal_CreateAsync and is not mistaken for a structure id.
        /// </summary>
        public static async Task<DataStructureEdit> NewDataStructureAsync(int designVersionId)
        {
            return await DataPortal.CreateAsync<DataStructureEdit>(new CreateCriteria(designVersionId));
        }

        public static async Task<DataStructureEdit> GetDataStructureAsync(int dataStructureId)
        {
            return await DataPortal.FetchAsync<DataStructureEdit>(new Criteria(dataStructureId));
        }

        /// <summary>
        /// Deletes immediately by id through DataPortal_Delete, with no fetch and no
        /// IsDeleted-then-save step.
        /// </summary>
        public static async Task DeleteDataStructureAsync(int dataStructureId)
        {
            await DataPortal.DeleteAsync<DataStructureEdit>(new Criteria(dataStructureId));
        }

        /// <summary>
        /// Calling base registers the data-annotation rules on DataStructureName and the audit
        /// properties.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }

        /// <summary>
        /// No rules are added, so no role is required for any action on this type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {        }

        /// <summary>
        /// RunLocal builds the object on the calling side, and no repository is involved.
        /// </summary>
        [Csla.CreateAttribute]
        [RunLocal]
        private Task DataPortal_CreateAsync(CreateCriteria criteria)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_CreatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_UpdatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_CreatedAtProperty, DateTime.Now);
                LoadProperty(_UpdatedAtProperty, DateTime.Now);
                // Both child lists start empty but present, so callers such as
                // DataStructureEditFactory can call AddNew on them straight away.
                LoadProperty(_FieldsProperty, DataPortal.CreateChild<FieldEdits>());
                LoadProperty(_FieldsetsProperty, DataPortal.CreateChild<FieldsetEdits>());
                // New structures include audit fields by default. A template or caller can switch
                // this off afterwards.
                LoadProperty(_IncludeAuditFieldsProperty, true);
                // This is the only place a new structure gets its design version; there is no
                // public setter.
                LoadProperty(_DesignVersionIdProperty, criteria.DesignVersionId);
                
            }
            // DataStructureName is still empty here, so the new object starts invalid until a name
            // is set.
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }
        [Csla.FetchAttribute]
        private async Task DataPortal_FetchAsync(Criteria criteria, [Inject] IDataStructureRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // The DTO carries the structure's own fields only; the child lists are fetched
            // separately in LoadObjectAsync.
            var data = await repository.FetchAsync(criteria.DataStructureId);
            await LoadObjectAsync(data);
        }
        private async Task LoadObjectAsync(DataStructureDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_DataStructureIdProperty, data.DataStructureId);
                LoadProperty(_DesignVersionIdProperty, data.DesignVersionId);
                LoadProperty(_DataStructureNameProperty, data.DataStructureName);
                LoadProperty(_ContainsPIIProperty, data.ContainsPII);
                LoadProperty(_IncludeAuditFieldsProperty, data.IncludeAuditFields);
                LoadProperty(_CreatedAtProperty, data.CreatedAt);
                LoadProperty(_CreatedByProperty, data.CreatedBy);
                LoadProperty(_UpdatedAtProperty, data.UpdatedAt);
                LoadProperty(_UpdatedByProperty, data.UpdatedBy);

                // Each child list is fetched with the structure's id, one after the other, while
                // property checks are still bypassed.
                var fields = await DataPortal.FetchChildAsync<FieldEdits>(data.DataStructureId);
                LoadProperty(_FieldsProperty, fields);

                var fieldsets = await DataPortal.FetchChildAsync<FieldsetEdits>(data.DataStructureId);
                LoadProperty(_FieldsetsProperty, fieldsets);

            }
            // The rules run once, after both the properties and the children are loaded.
            BusinessRules.CheckRules();
        }

        /// <summary>
        /// The transaction covers both the structure insert and the child saves, so a failure in
        /// either rolls back both.
        /// </summary>
        [Csla.InsertAttribute]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, System.Transactions.TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_InsertAsync([Inject] IDataStructureRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var data = LoadDTO();
            // LoadObjectChanges runs before UpdateChildren, so the parent already holds its stored
            // id when the field and fieldset lists are saved.
            data = await repository.InsertAsync(data);
            LoadObjectChanges(data);

            FieldManager.UpdateChildren(this);
        }

        [Csla.UpdateAttribute]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, System.Transactions.TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_UpdateAsync([Inject] IDataStructureRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // The structure's row is rewritten only when its own properties changed. Child changes
            // alone skip this call.
            if (IsSelfDirty)
            {
                var data = LoadDTO();
                data = await repository.UpdateAsync(data);
                LoadObjectChanges(data);
            }
            // Children are saved on every update, whether or not the parent itself was dirty.
            FieldManager.UpdateChildren(this);
        }
        /// <summary>
        /// The child lists are not part of this DTO; they save themselves through UpdateChildren.
        /// </summary>
        private DataStructureDTO LoadDTO()
        {
            var data = new DataStructureDTO
            {
                DataStructureId = ReadProperty(_DataStructureIdProperty),
                DesignVersionId = ReadProperty(_DesignVersionIdProperty),
                DataStructureName = ReadProperty(_DataStructureNameProperty),
                ContainsPII = ReadProperty(_ContainsPIIProperty),
                IncludeAuditFields = ReadProperty(_IncludeAuditFieldsProperty),
                CreatedAt = ReadProperty(_CreatedAtProperty),
                CreatedBy = ReadProperty(_CreatedByProperty),
                UpdatedAt = ReadProperty(_UpdatedAtProperty),
                UpdatedBy = ReadProperty(_UpdatedByProperty),
            };
            return data;
        }
        /// <summary>
        /// Copies back the assigned id and the repository's timestamps; the other fields keep the
        /// values that were sent.
        /// </summary>
        private void LoadObjectChanges(DataStructureDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_DataStructureIdProperty, data.DataStructureId);
                LoadProperty(_CreatedAtProperty, data.CreatedAt);
                LoadProperty(_UpdatedAtProperty, data.UpdatedAt);
            }
        }
        
        /// <summary>
        /// Reached only through DeleteDataStructureAsync with a Criteria holding the structure id.
        /// </summary>
        [Csla.DeleteAttribute]
        private async Task DataPortal_Delete(Criteria criteria, [Inject] IDataStructureRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            await repository.DeleteAsync(criteria.DataStructureId);
        }

        /// <summary>
        /// Carries a structure id for fetch and delete. It is serialized across the data portal
        /// through its registered property.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            private static readonly PropertyInfo<int> _DataStructureIdProperty = RegisterProperty<int>(nameof(DataStructureId));
            public int DataStructureId { get { return ReadProperty(_DataStructureIdProperty); } private set { LoadProperty(_DataStructureIdProperty, value); } }

            public Criteria(int dataStructureId)
            {
                DataStructureId = dataStructureId;
            }
        }

        /// <summary>
        /// Carries the design version id for creation only.
        /// </summary>
        [Serializable]
        private class CreateCriteria : CriteriaBase<CreateCriteria>
        {
            private static readonly PropertyInfo<int> _DesignVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
            public int DesignVersionId { get { return ReadProperty(_DesignVersionIdProperty); } private set { LoadProperty(_DesignVersionIdProperty, value); } }

            public CreateCriteria(int designVersionId)
            {
                DesignVersionId = designVersionId;
            }
        }

    }
}
