/*
 * Lets a caller create, fetch, edit, save and delete one design version status together with its
 * child collection of DesignVersionStatusProgressEdits. The static factories start each operation
 * through the CSLA data portal, which routes it to the matching [Create], [Fetch], [Insert],
 * [Update] or [Delete] handler. Insert and update run inside a ReadCommitted TransactionScope and
 * send the object's fields to an injected IDesignVersionStatusRepository as a DTO built by
 * LoadDTO. After a write, LoadObjectChanges copies back the id and timestamps from the returned
 * DTO, and then FieldManager.UpdateChildren saves the child collection inside the same scope.
 * Every operation requires the "Users" role.
 */
namespace CalneDor.Core.Design
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Threading.Tasks;
    using System.Transactions;
    using Csla;
    using Csla.Rules;
    using Csla.Rules.CommonRules;
    using CalneDor.Core.Design.DataAccess;
    using CalneDor.Validation.Core;

    [Serializable]
    public class DesignVersionStatusEdit : BusinessBase<DesignVersionStatusEdit>
    {
        #region Attributes

        private static readonly PropertyInfo<short> _designVersionStatusIdProperty = RegisterProperty<short>("DesignVersionStatusId");
        private static readonly PropertyInfo<string> _designVersionStatusCodeProperty = RegisterProperty<string>("DesignVersionStatusCode");
        private static readonly PropertyInfo<string> _designVersionStatusNameProperty = RegisterProperty<string>("DesignVersionStatusName");
        private static readonly PropertyInfo<bool> _canGenerateCodeProperty = RegisterProperty<bool>("CanGenerateCode");
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>("CreatedAt");
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>("CreatedBy");
        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>("UpdatedAt");
        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>("UpdatedBy");
        /// <summary>
        /// The child collection is read with ReadProperty and set only by LoadProperty during
        /// create or fetch, so callers cannot replace it.
        /// </summary>
        private static readonly PropertyInfo<DesignVersionStatusProgressEdits> _designVersionStatusProgressEditsProperty = RegisterProperty<DesignVersionStatusProgressEdits>(nameof(DesignVersionStatusProgressEdits));

        #endregion

        #region Properties

        /// <summary>
        /// Read-only to callers; the value comes from a fetch or from the DTO that InsertAsync
        /// returns.
        /// </summary>
        public short DesignVersionStatusId => GetProperty(_designVersionStatusIdProperty);

        /// <summary>
        /// CSLA runs [Required] and [MaxLength] as validation rules, so an empty value or one
        /// longer than 100 characters marks the object invalid instead of throwing.
        /// </summary>
        [Required]
        [MaxLength(100)]
        [CharacterSet("LatinFreeText")]
        public string DesignVersionStatusCode
        {
            get => GetProperty(_designVersionStatusCodeProperty);
            set => SetProperty(_designVersionStatusCodeProperty, value);
        }

        [Required]
        [MaxLength(200)]
        [CharacterSet("LatinFreeText")]
        public string DesignVersionStatusName
        {
            get => GetProperty(_designVersionStatusNameProperty);
            set => SetProperty(_designVersionStatusNameProperty, value);
        }

        public bool CanGenerateCode
        {
            get => GetProperty(_canGenerateCodeProperty);
            set => SetProperty(_canGenerateCodeProperty, value);
        }

        /// <summary>
        /// Has no public setter; it is set to DateTime.Now on create and replaced by the returned
        /// DTO's value after an insert or update.
        /// </summary>
        [Required]
        public DateTime CreatedAt => GetProperty(_createdAtProperty);

        [Required]
        public string CreatedBy
        {
            get => GetProperty(_createdByProperty);
            set => SetProperty(_createdByProperty, value);
        }

        [Required]
        public DateTime UpdatedAt => GetProperty(_updatedAtProperty);

        [Required]
        public string UpdatedBy
        {
            get => GetProperty(_updatedByProperty);
            set => SetProperty(_updatedByProperty, value);
        }

        public DesignVersionStatusProgressEdits DesignVersionStatusProgressEdits => ReadProperty(_designVersionStatusProgressEditsProperty);
        #endregion

        #region Constructor

        private DesignVersionStatusEdit() { /* Require use of factory methods */ }
        #endregion

        #region Factory Methods

        /// <summary>
        /// The [Create] handler is marked RunLocal, so it runs without a trip to a remote data
        /// portal and returns an object that is not yet saved.
        /// </summary>
        public static async Task<DesignVersionStatusEdit> NewDesignVersionStatusEditAsync()
        {
            return await DataPortal.CreateAsync<DesignVersionStatusEdit>();
        }

        public static async Task<DesignVersionStatusEdit> GetDesignVersionStatusEditAsync(short designVersionStatusId)
        {
            // Fetch and delete both wrap the id in the private Criteria, so the data portal can
            // choose the handler that takes Criteria.
            return await DataPortal.FetchAsync<DesignVersionStatusEdit>(new Criteria(designVersionStatusId));
        }

        public static async Task DeleteDesignVersionStatusEditAsync(short designVersionStatusId)
        {
            await DataPortal.DeleteAsync<DesignVersionStatusEdit>(new Criteria(designVersionStatusId));
        }
        #endregion

        #region Business Rules

        /// <summary>
        /// Adds no rules of its own; the base call keeps the rules CSLA builds from the
        /// data-annotation attributes on the properties.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }
        #endregion

        #region Authorization Rules

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static new void AddObjectAuthorizationRules()
        {
            // There is one rule per action, so get, create, edit and delete each need the "Users"
            // role.
            BusinessRules.AddRule(typeof(DesignVersionStatusEdit), new IsInRole(AuthorizationActions.GetObject, "Users"));
            BusinessRules.AddRule(typeof(DesignVersionStatusEdit), new IsInRole(AuthorizationActions.CreateObject, "Users"));
            BusinessRules.AddRule(typeof(DesignVersionStatusEdit), new IsInRole(AuthorizationActions.EditObject, "Users"));
            BusinessRules.AddRule(typeof(DesignVersionStatusEdit), new IsInRole(AuthorizationActions.DeleteObject, "Users"));
        }
        #endregion

        #region Data Access

        [Create]
        [RunLocal]
        private async Task DataPortal_CreateAsync()
        {
            using (BypassPropertyChecks)
            {
                // Uses the current user's name for both audit names. With no signed-in user the ?.
                // chain gives null, which the [Required] rule then reports when CheckRules runs.
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                // These are two separate local-time DateTime.Now reads, so CreatedAt and UpdatedAt
                // can differ by a few ticks.
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);

                // create child objects
                var designVersionStatusProgressEdits = await DataPortal.CreateChildAsync<DesignVersionStatusProgressEdits>();
                // The new object gets its own child collection made through the child data portal,
                // so UpdateChildren has a collection to save on insert.
                LoadProperty(_designVersionStatusProgressEditsProperty, designVersionStatusProgressEdits);
            }

            // calling CheckRules outside of the BypassPropertyChecks block ensures that
            // IsDirty will still be true even though we just filled in some properties
            // using LoadProperty.
            BusinessRules.CheckRules();
        }

        [Fetch]
        private async Task DataPortal_FetchAsync(Criteria criteria, [Inject] IDesignVersionStatusRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            var data = await repository.FetchAsync(criteria.DesignVersionStatusId);
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Fills every field from the DTO and then fetches the child collection keyed by the same
        /// status id, so the object and its progress items come from one fetch call.
        /// </summary>
        private async Task LoadObjectAsync(DesignVersionStatusDTO data)
        {
            using (BypassPropertyChecks)
            {
                // Read properties
                LoadProperty(_designVersionStatusIdProperty, data.DesignVersionStatusId);
                LoadProperty(_designVersionStatusCodeProperty, data.DesignVersionStatusCode);
                LoadProperty(_designVersionStatusNameProperty, data.DesignVersionStatusName);
                LoadProperty(_canGenerateCodeProperty, data.CanGenerateCode);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);

                // Load Child objects
                DesignVersionStatusProgressEdits designVersionStatusProgressEdits = await DataPortal.FetchChildAsync<DesignVersionStatusProgressEdits>(data.DesignVersionStatusId);
                LoadProperty(_designVersionStatusProgressEditsProperty, designVersionStatusProgressEdits);
            }

            // Runs all rules once after loading, so broken rules in stored data show up on the
            // fetched object.
            BusinessRules.CheckRules();
        }

        [Insert]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_InsertAsync([Inject] IDesignVersionStatusRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // LoadDTO copies the current values, including id 0 for a new object because create
            // never sets the id; the DTO that InsertAsync returns then replaces the local one.
            var data = LoadDTO();
            data = await repository.InsertAsync(data);
            // Copies the id back before UpdateChildren runs, so the children are given a parent
            // that already carries the stored id.
            LoadObjectChanges(data);

            //Handle childs :
            FieldManager.UpdateChildren(this);
        }

        [Update]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_UpdateAsync([Inject] IDesignVersionStatusRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // IsSelfDirty is true only when this object's own fields changed. If only children
            // changed, the repository update is skipped and just the children are saved.
            if (IsSelfDirty)
            {
                var data = LoadDTO();
                data = await repository.UpdateAsync(data);
                LoadObjectChanges(data);
            }

            //Handle childs :
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Builds the DTO with ReadProperty, which skips authorization checks, and leaves out the
        /// child collection.
        /// </summary>
        private DesignVersionStatusDTO LoadDTO()
        {
            return new DesignVersionStatusDTO()
            {
                DesignVersionStatusId = ReadProperty(_designVersionStatusIdProperty),
                DesignVersionStatusCode = ReadProperty(_designVersionStatusCodeProperty),
                DesignVersionStatusName = ReadProperty(_designVersionStatusNameProperty),
                CanGenerateCode = ReadProperty(_canGenerateCodeProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty),
            };
        }

        /// <summary>
        /// Only the id and both timestamps are taken from the returned DTO; CreatedBy, UpdatedBy,
        /// code, name and the flag keep the values that were sent.
        /// </summary>
        private void LoadObjectChanges(DesignVersionStatusDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_designVersionStatusIdProperty, data.DesignVersionStatusId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// Deletes by id alone without loading the object first, and the child collection is not
        /// touched in this handler.
        /// </summary>
        [Delete]
        private async Task DataPortal_DeleteAsync(Criteria criteria, [Inject] IDesignVersionStatusRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }
            await repository.DeleteAsync(criteria.DesignVersionStatusId);
        }
        #endregion

        #region Criteria

        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            #region Properties
            public short DesignVersionStatusId
            {
                get { return ReadProperty(_designVersionStatusIdProperty); }
                private set { LoadProperty(_designVersionStatusIdProperty, value); }
            }
            #endregion

            #region Fields

            private static readonly PropertyInfo<short> _designVersionStatusIdProperty = RegisterProperty<short>("DesignVersionStatusId");
            #endregion

            #region Constructor

            public Criteria() { }

            public Criteria(short designVersionStatusId)
            {
                DesignVersionStatusId = designVersionStatusId;
            }
            #endregion

        }
        #endregion
    }
}
