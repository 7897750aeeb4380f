/*
 * Represents one version of a design as an editable CSLA root object, with major and minor
 * numbers, a status id and created and updated audit fields. Static factory methods go through the
 * data portal to create a blank version, fetch one by id or delete one by id, and role rules limit
 * each of these actions to Users. Saving calls the insert or update method inside a
 * TransactionScope. Both convert the object to a DesignVersionDTO with LoadDTO, pass it to the
 * injected IDesignVersionRepository, and copy back the key and timestamps with LoadObjectChanges.
 */
using Csla;
using CalneDor.Core.Design.DataAccess;
using System;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using Csla.Rules;
using Csla.Rules.CommonRules;
using System.ComponentModel;
using System.Transactions;

namespace CalneDor.Core.Design
{
    [Serializable]
#pragma warning disable CS0659 // Type overrides Object.Equals(object o) but does not override Object.GetHashCode()
    public class DesignVersionEdit : BusinessBase<DesignVersionEdit>
#pragma warning restore CS0659 // Type overrides Object.Equals(object o) but does not override Object.GetHashCode()
    {
        /// <summary>
        /// There is no setter; the value is filled only by a fetch or from the repository's result
        /// after an insert, so a new object reports 0.
        /// </summary>
        private static readonly PropertyInfo<int> _designVersionIdProperty = RegisterProperty<int>("DesignVersionId");
        public int DesignVersionId
        {
            get { return GetProperty(_designVersionIdProperty); }
        }

        /// <summary>
        /// Settable here; a new object leaves it at 0 until a caller assigns it, and LoadDTO sends
        /// whatever value it holds.
        /// </summary>
        private static readonly PropertyInfo<int> _designIdProperty = RegisterProperty<int>("DesignId");
        public int DesignId
        {
            get { return GetProperty(_designIdProperty); }
            set { SetProperty(_designIdProperty, value); }
        }

        /// <summary>
        /// MajorVersion and MinorVersion are plain settable numbers; no rule in this class compares
        /// them with the design's other versions.
        /// </summary>
        private static readonly PropertyInfo<int> _majorVersionProperty = RegisterProperty<int>("MajorVersion");
        public int MajorVersion
        {
            get { return GetProperty(_majorVersionProperty); }
            set { SetProperty(_majorVersionProperty, value); }
        }

        private static readonly PropertyInfo<int> _minorVersionProperty = RegisterProperty<int>("MinorVersion");
        public int MinorVersion
        {
            get { return GetProperty(_minorVersionProperty); }
            set { SetProperty(_minorVersionProperty, value); }
        }

        /// <summary>
        /// Computed on each read and not a registered property, so it is neither stored nor sent to
        /// the repository; for 2 and 4 it yields "2.4".
        /// </summary>
        public string DisplayVersion
        {
            get { return $"{MajorVersion}.{MinorVersion}"; }
        }

        private static readonly PropertyInfo<short> _designVersionStatusIdProperty = RegisterProperty<short>("DesignVersionStatusId");
        public short DesignVersionStatusId
        {
            get { return GetProperty(_designVersionStatusIdProperty); }
            set { SetProperty(_designVersionStatusIdProperty, value); }
        }

        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>("CreatedAt");
        [Required]
        public DateTime CreatedAt
        {
            get { return GetProperty(_createdAtProperty); }
        }

        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>("CreatedBy");
        [Required]
        public string CreatedBy
        {
            get { return GetProperty(_createdByProperty); }
            set { SetProperty(_createdByProperty, value); }
        }

        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>("UpdatedAt");
        [Required]
        public DateTime UpdatedAt
        {
            get { return GetProperty(_updatedAtProperty); }
        }

        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>("UpdatedBy");
        [Required]
        public string UpdatedBy
        {
            get { return GetProperty(_updatedByProperty); }
            set { SetProperty(_updatedByProperty, value); }
        }

        #region Constructor

        private DesignVersionEdit()
        { /* Require use of factory methods */ }

        /// <summary>Creates a new object.</summary>
        public static async Task<DesignVersionEdit> NewDesignVersionEditAsync()
        {
            // Runs DataPortal_Create below; the object returned is new and not yet saved.
            return await DataPortal.CreateAsync<DesignVersionEdit>();
        }

        /// <summary>Gets an existing object.</summary>
        public static async Task<DesignVersionEdit> GetDesignVersionEditAsync(int designVersionId)
        {
            // Wraps the id in Criteria, which the data portal matches to DataPortal_Fetch.
            return await DataPortal.FetchAsync<DesignVersionEdit>(new Criteria(designVersionId));
        }

        /// <summary>Deletes an existing object.</summary>
        public static async Task DeleteDesignVersionEditAsync(int designVersionId)
        {
            // Deletes in the store by id through DataPortal_Delete, without fetching the object
            // first.
            await DataPortal.DeleteAsync<DesignVersionEdit>(new Criteria(designVersionId));
        }

        #endregion

        #region Data Validation

        /// <summary>
        /// Adds nothing beyond the rules the base registers from the DataAnnotations attributes,
        /// such as Required on the audit fields.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }
        #endregion

        #region Authorization Rules

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            // Each of the four data portal actions (get, create, edit and delete) is allowed only
            // to the Users role, and the data portal refuses any other principal.
            BusinessRules.AddRule(typeof(DesignVersionEdit), new IsInRole(AuthorizationActions.GetObject, "Users"));
            BusinessRules.AddRule(typeof(DesignVersionEdit), new IsInRole(AuthorizationActions.CreateObject, "Users"));
            BusinessRules.AddRule(typeof(DesignVersionEdit), new IsInRole(AuthorizationActions.EditObject, "Users"));
            BusinessRules.AddRule(typeof(DesignVersionEdit), new IsInRole(AuthorizationActions.DeleteObject, "Users"));
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// RunLocal keeps creation on the calling machine, so the defaults come from that machine's
        /// clock and user. The fields are loaded inside BypassPropertyChecks, and the rules are
        /// checked once at the end.
        /// </summary>
        [Create]
        [RunLocal]
        private Task DataPortal_Create([Inject] IDesignVersionRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            using (BypassPropertyChecks)
            {
                LoadProperty(_designVersionStatusIdProperty, (short)1);
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
            }

            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        [Fetch]
        private async Task DataPortal_Fetch(Criteria criteria, [Inject] IDesignVersionRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // The repository is queried with the Criteria's id; LoadObjectAsync then copies every
            // field.
            var data = await repository.FetchAsync(criteria.DesignVersionId);
            await LoadObjectAsync(data);
        }

        private Task LoadObjectAsync(DesignVersionDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_designVersionIdProperty, data.DesignVersionId);
                LoadProperty(_designIdProperty, data.DesignId);
                LoadProperty(_majorVersionProperty, data.MajorVersion);
                LoadProperty(_minorVersionProperty, data.MinorVersion);
                LoadProperty(_designVersionStatusIdProperty, data.DesignVersionStatusId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);
            }

            // CheckRules runs after loading so that IsValid reflects the fetched values, because
            // LoadProperty runs no rules itself.
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Insert and update run in a TransactionScope at ReadCommitted. Async flow is enabled so
        /// the ambient transaction follows the awaited repository call.
        /// </summary>
        [Insert]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_Insert([Inject] IDesignVersionRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // Insert always writes, with DesignVersionId still 0; the returned DTO supplies the
            // new key and the store's timestamps.
            var data = LoadDTO();
            data = await repository.InsertAsync(data);
            LoadObjectChanges(data);
            FieldManager.UpdateChildren(this);
        }

        [Update]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_Update([Inject] IDesignVersionRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // Writes only when this object's own fields changed; children are still saved.
            if (IsSelfDirty)
            {
                var data = LoadDTO();
                data = await repository.UpdateAsync(data);
                LoadObjectChanges(data);
            }

            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Copies all nine stored fields; DisplayVersion is derived and is not among them.
        /// </summary>
        private DesignVersionDTO LoadDTO()
        {
            var returnValue = new DesignVersionDTO
            {
                DesignVersionId = ReadProperty(_designVersionIdProperty),
                DesignId = ReadProperty(_designIdProperty),
                MajorVersion = ReadProperty(_majorVersionProperty),
                MinorVersion = ReadProperty(_minorVersionProperty),
                DesignVersionStatusId = ReadProperty(_designVersionStatusIdProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty)
            };

            return returnValue;
        }

        /// <summary>
        /// Only the key and the two timestamps come back from the store; the numbers, status and
        /// user names keep the values that were sent.
        /// </summary>
        private void LoadObjectChanges(DesignVersionDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_designVersionIdProperty, data.DesignVersionId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// Reached from DeleteDesignVersionEditAsync; asks the repository to remove the version by
        /// id.
        /// </summary>
        [Delete]
        private async Task DataPortal_Delete(Criteria criteria, [Inject] IDesignVersionRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            await repository.DeleteAsync(criteria.DesignVersionId);
        }
        #endregion

        #region Nested Criteria Class

        /// <summary>
        /// Carries the version id from the factory methods to fetch and delete; the private setter
        /// fixes it at construction.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            public Criteria(int designVersionId)
            {
                DesignVersionId = designVersionId;
            }

            private static readonly PropertyInfo<int> _designVersionIdProperty = RegisterProperty<int>("DesignVersionId");
            public int DesignVersionId
            {
                get { return ReadProperty(_designVersionIdProperty); }
                private set { LoadProperty(_designVersionIdProperty, value); }
            }
        }

        #endregion
    }
}
