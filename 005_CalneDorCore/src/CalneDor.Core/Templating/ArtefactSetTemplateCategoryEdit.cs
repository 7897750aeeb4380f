/*
 * Represents one template category as an editable CSLA root object with its own data portal
 * operations. Static factories create, fetch or delete through the data portal, passing the id
 * wrapped in a private Criteria object; the portal then calls the matching private method with an
 * injected repository. Fetch copies a DTO into the fields. Insert and update build a DTO, run
 * inside a transaction, and copy back only the generated id and timestamps. Every operation
 * requires the Users role.
 */
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Templating.DataAccess;
using CalneDor.Validation.Core;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.Transactions;

namespace CalneDor.Core.Templating
{
    /// <summary>
    /// A category for Artefact Set Templates
    /// </summary>
    [Serializable]
    public class ArtefactSetTemplateCategoryEdit : BusinessBase<ArtefactSetTemplateCategoryEdit>
    {
        /// <summary>
        /// Registered property metadata, one per public property. The data access methods read and
        /// write through these with ReadProperty and LoadProperty, bypassing rules and
        /// authorization.
        /// </summary>
        private static readonly PropertyInfo<int> _artefactSetTemplateCategoryIdProperty = RegisterProperty<int>(nameof(ArtefactSetTemplateCategoryId));
        private static readonly PropertyInfo<string> _artefactSetTemplateCategoryCodeProperty = RegisterProperty<string>(nameof(ArtefactSetTemplateCategoryCode));
        private static readonly PropertyInfo<string> _artefactSetTemplateCategoryNameProperty = RegisterProperty<string>(nameof(ArtefactSetTemplateCategoryName));
        private static readonly PropertyInfo<int> _codeGenTemplateSourceIdProperty = RegisterProperty<int>(nameof(CodeGenTemplateSourceId));
        private static readonly PropertyInfo<int> _parentArtefactSetTemplateCategoryIdProperty = RegisterProperty<int>(nameof(ParentArtefactSetTemplateCategoryId));
        private static readonly PropertyInfo<bool> _isActiveProperty = RegisterProperty<bool>(nameof(IsActive));
        private static readonly PropertyInfo<bool> _isEnabledProperty = RegisterProperty<bool>(nameof(IsEnabled));
        /// <summary>
        /// Plain int with no rule attached, so any value, including negative numbers, is accepted.
        /// </summary>
        private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(nameof(Sequence));
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));

        /// <summary>
        /// The identifier
        /// </summary>
        public int ArtefactSetTemplateCategoryId => GetProperty(_artefactSetTemplateCategoryIdProperty);

        /// <summary>
        /// A unique code for the category
        /// </summary>
        [Required]
        [MaxLength(50)]
        [CharacterSet("TemplateCode")]
        public string ArtefactSetTemplateCategoryCode
        {
            get => GetProperty(_artefactSetTemplateCategoryCodeProperty);
            set => SetProperty(_artefactSetTemplateCategoryCodeProperty, value);
        }

        /// <summary>
        /// A unique name for the category
        /// </summary>
        [Required]
        [MaxLength(150)]
        [CharacterSet("LatinFreeText")]
        public string ArtefactSetTemplateCategoryName
        {
            get => GetProperty(_artefactSetTemplateCategoryNameProperty);
            set => SetProperty(_artefactSetTemplateCategoryNameProperty, value);
        }

        /// <summary>
        /// A reference to the source type for the templates (ie file system, repository, etc)
        /// </summary>
        public int CodeGenTemplateSourceId
        {
            get => GetProperty(_codeGenTemplateSourceIdProperty);
            set => SetProperty(_codeGenTemplateSourceIdProperty, value);
        }

        /// <summary>
        /// An optional parent category reference
        /// </summary>
        public int ParentArtefactSetTemplateCategoryId
        {
            get => GetProperty(_parentArtefactSetTemplateCategoryIdProperty);
            set => SetProperty(_parentArtefactSetTemplateCategoryIdProperty, value);
        }

        /// <summary>
        /// Whether the category is active or not
        /// </summary>
        public bool IsActive
        {
            get => GetProperty(_isActiveProperty);
            set => SetProperty(_isActiveProperty, value);
        }

        /// <summary>
        /// Whether the category is enabled or not
        /// </summary>
        public bool IsEnabled
        {
            get => GetProperty(_isEnabledProperty);
            set => SetProperty(_isEnabledProperty, value);
        }

        /// <summary>
        /// The sequence used for category display order
        /// </summary>
        public int Sequence
        {
            get => GetProperty(_sequenceProperty);
            set => SetProperty(_sequenceProperty, value);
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
        /// Private, so instances come only from the data portal through the static factories below.
        /// </summary>
        private ArtefactSetTemplateCategoryEdit()
        {
        }

        /// <summary>
        /// Returns a new instance with data populated from a new data record
        /// </summary>
        public static async Task<ArtefactSetTemplateCategoryEdit> NewArtefactSetTemplateCategoryAsync()
        {
            // The data portal calls the [Create] method below, which stamps the audit fields and
            // the active and enabled defaults.
            return await DataPortal.CreateAsync<ArtefactSetTemplateCategoryEdit>();
        }

        /// <summary>
        /// Returns a new instance with data populated from the data store
        /// </summary>
        /// <param name="artefactTemplateCategoryId">The identifier of the category</param>
        public static async Task<ArtefactSetTemplateCategoryEdit> GetArtefactSetTemplateCategoryAsync(int artefactTemplateCategoryId)
        {
            // The id is wrapped in Criteria so the portal can match the [Fetch] method that takes
            // that type.
            return await DataPortal.FetchAsync<ArtefactSetTemplateCategoryEdit>(new Criteria(artefactTemplateCategoryId));
        }

        /// <summary>
        /// Deletes the category with the specified identifier
        /// </summary>
        /// <param name="artefactTemplateCategoryId">The identifier of the category</param>
        public static async Task DeleteArtefactSetTemplateCategoryAsync(int artefactTemplateCategoryId)
        {
            // Deletes through the [Delete] method below without loading the object first.
            await DataPortal.DeleteAsync<ArtefactSetTemplateCategoryEdit>(new Criteria(artefactTemplateCategoryId));
        }

        /// <summary>
        /// Adds common business rules for the type
        /// </summary>
        protected override void AddBusinessRules()
        {
            // The base call registers the rules taken from the data annotation attributes on the
            // properties, such as Required, MaxLength and CharacterSet.
            base.AddBusinessRules();
        }

        /// <summary>
        /// Adds the object authorization rules.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            // Get, create, edit and delete are each allowed only to principals in the Users role.
            // CSLA finds this static method by name and calls it once per type, so these rules
            // apply at type level rather than to each instance.
            BusinessRules.AddRule(typeof(ArtefactSetTemplateCategoryEdit), new IsInRole(AuthorizationActions.GetObject, "Users"));
            BusinessRules.AddRule(typeof(ArtefactSetTemplateCategoryEdit), new IsInRole(AuthorizationActions.CreateObject, "Users"));
            BusinessRules.AddRule(typeof(ArtefactSetTemplateCategoryEdit), new IsInRole(AuthorizationActions.EditObject, "Users"));
            BusinessRules.AddRule(typeof(ArtefactSetTemplateCategoryEdit), new IsInRole(AuthorizationActions.DeleteObject, "Users"));
        }

        #region Data Access

        /// <summary>
        /// RunLocal keeps creation on the calling machine instead of going to a remote data portal.
        /// New categories start active and enabled. The audit names come from the current
        /// principal, or are null if there is none, and both times come from local DateTime.Now.
        /// The integer fields keep their default of zero.
        /// </summary>
        [Create]
        [RunLocal]
        private Task DataPortal_Create([Inject] IArtefactSetTemplateCategoryRepository repository)
        {
            if (repository is null) { throw new ArgumentNullException(nameof(repository)); }

            using (BypassPropertyChecks)
            {
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
                LoadProperty(_isActiveProperty, true);
                LoadProperty(_isEnabledProperty, true);
            }

            // Rules run here because LoadProperty raised none. Code and Name are not loaded here,
            // so their Required rules stay broken until both are set.
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        [Fetch]
        private async Task DataPortal_Fetch(Criteria criteria, [Inject] IArtefactSetTemplateCategoryRepository repository)
        {
            if (repository is null) { throw new ArgumentNullException(nameof(repository)); }

            // The repository result goes straight to LoadObjectAsync, where a null DTO would throw
            // on the first field read.
            var data = await repository.FetchAsync(criteria.ArtefactSetTemplateCategoryId);
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Copies all twelve fields, then checks rules so the broken rules reflect the loaded data.
        /// </summary>
        private Task LoadObjectAsync(ArtefactSetTemplateCategoryDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactSetTemplateCategoryIdProperty, data.ArtefactSetTemplateCategoryId);
                LoadProperty(_artefactSetTemplateCategoryCodeProperty, data.ArtefactSetTemplateCategoryCode);
                LoadProperty(_artefactSetTemplateCategoryNameProperty, data.ArtefactSetTemplateCategoryName);
                LoadProperty(_codeGenTemplateSourceIdProperty, data.CodeGenTemplateSourceId);
                LoadProperty(_parentArtefactSetTemplateCategoryIdProperty, data.ParentArtefactSetTemplateCategoryId);
                LoadProperty(_isActiveProperty, data.IsActive);
                LoadProperty(_isEnabledProperty, data.IsEnabled);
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
        /// Runs inside a TransactionScope with ReadCommitted isolation. The async flow option is
        /// needed because the method awaits the repository inside the scope, and without it the
        /// ambient transaction would not follow the continuation.
        /// </summary>
        [Insert]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_Insert([Inject] IArtefactSetTemplateCategoryRepository repository)
        {
            if (repository is null) { throw new ArgumentNullException(nameof(repository)); }
            
            var dto = LoadDTO();
            // Only the generated id and the timestamps are taken from the returned DTO.
            dto = await repository.InsertAsync(dto);
            LoadObjectChanges(dto);
            // Passes the save on to any child fields in the field manager, inside the same
            // transaction scope.
            FieldManager.UpdateChildren(this);
        }

        [Update]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_Update([Inject] IArtefactSetTemplateCategoryRepository repository)
        {
            if (repository is null) { throw new ArgumentNullException(nameof(repository)); }

            // Writes the row only when this object's own fields changed. Children are passed the
            // save either way, still inside the transaction.
            if (IsSelfDirty)
            {
                var dto = LoadDTO();
                dto = await repository.UpdateAsync(dto);
                LoadObjectChanges(dto);
            }
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Builds the DTO with ReadProperty, which skips authorization checks, so all twelve fields
        /// are sent regardless of the caller's rights on each property.
        /// </summary>
        private ArtefactSetTemplateCategoryDTO LoadDTO()
        {
            return new ArtefactSetTemplateCategoryDTO
            {
                ArtefactSetTemplateCategoryId = ReadProperty(_artefactSetTemplateCategoryIdProperty),
                ArtefactSetTemplateCategoryCode = ReadProperty(_artefactSetTemplateCategoryCodeProperty),
                ArtefactSetTemplateCategoryName = ReadProperty(_artefactSetTemplateCategoryNameProperty),
                CodeGenTemplateSourceId = ReadProperty(_codeGenTemplateSourceIdProperty),
                ParentArtefactSetTemplateCategoryId = ReadProperty(_parentArtefactSetTemplateCategoryIdProperty),
                IsActive = ReadProperty(_isActiveProperty),
                IsEnabled = ReadProperty(_isEnabledProperty),
                Sequence = ReadProperty(_sequenceProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty)
            };
        }

        /// <summary>
        /// Copies back only the id, CreatedAt and UpdatedAt. The audit names and the editable
        /// fields keep their in-memory values.
        /// </summary>
        private void LoadObjectChanges(ArtefactSetTemplateCategoryDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactSetTemplateCategoryIdProperty, data.ArtefactSetTemplateCategoryId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// Deletes by the id carried in the criteria without fetching the row first.
        /// </summary>
        [Delete]
        private async Task DataPortal_Delete(Criteria criteria, [Inject] IArtefactSetTemplateCategoryRepository repository)
        {
            if (repository is null) { throw new ArgumentNullException(nameof(repository)); }
            
            await repository.DeleteAsync(criteria.ArtefactSetTemplateCategoryId);
        }

        /// <summary>
        /// A serializable criteria object holding only the category id, so it can travel through
        /// the data portal. The setter is private, so the id is fixed at construction.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            private static readonly PropertyInfo<int> _artefactSetTemplateCategoryIdProperty = RegisterProperty<int>(nameof(ArtefactSetTemplateCategoryId));

            public Criteria(int artefactSetTemplateCategoryId)
            {
                ArtefactSetTemplateCategoryId = artefactSetTemplateCategoryId;
            }

            public int ArtefactSetTemplateCategoryId
            {
                get => ReadProperty(_artefactSetTemplateCategoryIdProperty);
                private set => LoadProperty(_artefactSetTemplateCategoryIdProperty, value);
            }
        }

        #endregion
    }
}
