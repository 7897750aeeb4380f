/*
 * Holds the one data-retention-policy declaration of a design version as an editable business
 * object whose type and fields are set by this code. A fetch asks the repository for the first
 * declaration of that type for the version. If the returned record is flagged new, the object is
 * marked new, so the next save inserts it instead of updating it. Saving builds a DTO, sends it to
 * the repository, and copies back the design version id and timestamps from the returned DTO.
 * Every data portal action on this type requires the "Users" role.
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
    public class DataRetentionPolicyEdit : BusinessBase<DataRetentionPolicyEdit>
    {
        /// <summary>
        /// Has no public setter; it changes only through LoadProperty when a record is loaded, so a
        /// new object keeps 0 here.
        /// </summary>
        private static readonly PropertyInfo<int> _DeclarationIdProperty = RegisterProperty<int>(nameof(DeclarationId));
        public int DeclarationId { get { return GetProperty(_DeclarationIdProperty); } }

        private static readonly PropertyInfo<int> _DesignVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
        public int DesignVersionId { get { return GetProperty(_DesignVersionIdProperty); } }

        private static readonly PropertyInfo<string> _DataRetentionPolicyDetailsProperty = RegisterProperty<string>(nameof(DataRetentionPolicyDetails));
        /// <summary>
        /// Calling base.AddBusinessRules turns these attributes into rules: the text must be
        /// present and must pass the "LatinFreeTextMultiLine" character-set check.
        /// </summary>
        [Required]
        [CharacterSetAttribute("LatinFreeTextMultiLine")]
        public string DataRetentionPolicyDetails { get { return GetProperty(_DataRetentionPolicyDetailsProperty); } set { SetProperty(_DataRetentionPolicyDetailsProperty, value); } }

        /// <summary>
        /// Has no setter; it is set only on create, on fetch and after a save, from the
        /// repository's returned DTO.
        /// </summary>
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
        /// Being private, the constructor leaves the data portal as the only way to get an
        /// instance.
        /// </summary>
        private DataRetentionPolicyEdit() { /* Required by MobileFormatter */ }

        /// <summary>
        /// The key is the design version id, not a declaration id, because each version is looked
        /// up by declaration type.
        /// </summary>
        public static async Task<DataRetentionPolicyEdit> GetDataRetentionPolicyEditAsync(int designVersionId)
        {
            return await DataPortal.FetchAsync<DataRetentionPolicyEdit>(new Criteria(designVersionId));
        }


        /// <summary>
        /// Calling base is what registers the data-annotation rules; without it the [Required] and
        /// character-set checks on the properties would not run.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }

        /// <summary>
        /// CSLA calls this static method once per type. All four actions need the "Users" role, so
        /// a user outside it cannot fetch, create, edit or delete the policy.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {

            BusinessRules.AddRule(typeof(DataRetentionPolicyEdit), new IsInRole(AuthorizationActions.GetObject, "Users"));
            BusinessRules.AddRule(typeof(DataRetentionPolicyEdit), new IsInRole(AuthorizationActions.CreateObject, "Users"));
            BusinessRules.AddRule(typeof(DataRetentionPolicyEdit), new IsInRole(AuthorizationActions.EditObject, "Users"));
            BusinessRules.AddRule(typeof(DataRetentionPolicyEdit), new IsInRole(AuthorizationActions.DeleteObject, "Users"));
        }

        /// <summary>
        /// RunLocal keeps creation on the calling side. Only the audit fields are filled here, so
        /// DeclarationId and DesignVersionId stay at 0.
        /// </summary>
        [Csla.CreateAttribute]
        [RunLocal]
        private Task DataPortal_Create([Inject] IDeclarationRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // BypassPropertyChecks suspends authorization and rule checks while fields are loaded
            // directly. The CheckRules call afterwards then reports broken rules at once, such as
            // the empty policy text failing Required.
            using (BypassPropertyChecks)
            {
                // With no user or identity, the name is null, and the Required rule on CreatedBy
                // and UpdatedBy then breaks.
                LoadProperty(_CreatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_UpdatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_CreatedAtProperty, DateTime.Now);
                LoadProperty(_UpdatedAtProperty, DateTime.Now);

            }
            BusinessRules.CheckRules();

            return Task.CompletedTask;
        }
        [Csla.FetchAttribute]
        private async Task DataPortal_Fetch(Criteria criteria, [Inject] IDeclarationRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // The DTO's IsNew flag, checked in LoadObjectAsync, decides whether a later save
            // inserts or updates.
            var data = await repository.FetchFirstAsync(criteria.DesignVersionId, DeclarationTypes.DataRetentionPolicy);
            await LoadObjectAsync(data);
        }
        private Task LoadObjectAsync(DeclarationDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_DeclarationIdProperty, data.DeclarationId);
                LoadProperty(_DesignVersionIdProperty, data.DesignVersionId);
                LoadProperty(_DataRetentionPolicyDetailsProperty, data.DeclarationText);
                LoadProperty(_CreatedAtProperty, data.CreatedAt);
                LoadProperty(_CreatedByProperty, data.CreatedBy);
                LoadProperty(_UpdatedAtProperty, data.UpdatedAt);
                LoadProperty(_UpdatedByProperty, data.UpdatedBy);

                // For a record flagged new, the loaded audit users are replaced with the current
                // user. MarkNew makes the next save go to DataPortal_Insert instead of
                // DataPortal_Update.
                if (data.IsNew)
                {
                    LoadProperty(_CreatedByProperty, ApplicationContext.User?.Identity?.Name);
                    LoadProperty(_UpdatedByProperty, ApplicationContext.User?.Identity?.Name);

                    MarkNew();
                }
            }
            // The check runs outside the bypass block so that rules see the final loaded values.
            BusinessRules.CheckRules();

            return Task.CompletedTask;
        }

        /// <summary>
        /// The transaction scope uses ReadCommitted, and async flow is enabled so that the scope
        /// follows the awaited repository call across threads.
        /// </summary>
        [Csla.InsertAttribute]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, System.Transactions.TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_Insert([Inject] IDeclarationRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // The repository returns a DTO, and only the values it may have set are copied back.
            // Child objects are then saved in the same transaction.
            var data = LoadDTO();
            data = await repository.InsertAsync(data);
            LoadObjectChanges(data);

            FieldManager.UpdateChildren(this);
        }

        [Csla.UpdateAttribute]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, System.Transactions.TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_Update([Inject] IDeclarationRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // When only children changed, the repository update is skipped, but children are still
            // saved below.
            if (IsSelfDirty)
            {
                var data = LoadDTO();
                data = await repository.UpdateAsync(data);
                LoadObjectChanges(data);
            }
            FieldManager.UpdateChildren(this);
        }
        /// <summary>
        /// DeclarationType is always DataRetentionPolicy, so a saved record matches the type that
        /// DataPortal_Fetch asks for.
        /// </summary>
        private DeclarationDTO LoadDTO()
        {
            var data = new DeclarationDTO
            {
                DeclarationId = ReadProperty(_DeclarationIdProperty),
                DesignVersionId = ReadProperty(_DesignVersionIdProperty),
                DeclarationType = DeclarationTypes.DataRetentionPolicy,
                DeclarationText = ReadProperty(_DataRetentionPolicyDetailsProperty),
                CreatedAt = ReadProperty(_CreatedAtProperty),
                CreatedBy = ReadProperty(_CreatedByProperty),
                UpdatedAt = ReadProperty(_UpdatedAtProperty),
                UpdatedBy = ReadProperty(_UpdatedByProperty),
            };
            return data;
        }
        /// <summary>
        /// Only DesignVersionId and the two timestamps are taken from the repository's result; all
        /// other fields keep the values that were sent.
        /// </summary>
        private void LoadObjectChanges(DeclarationDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_DesignVersionIdProperty, data.DesignVersionId);
                LoadProperty(_CreatedAtProperty, data.CreatedAt);
                LoadProperty(_UpdatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// Storing the id in a registered property lets the criteria be serialized across the data
        /// portal.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            private static readonly PropertyInfo<int> _DesignVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
            public int DesignVersionId { get { return ReadProperty(_DesignVersionIdProperty); } private set { LoadProperty(_DesignVersionIdProperty, value); } }

            public Criteria(int designVersionId)
            {
                DesignVersionId = designVersionId;
            }
        }



    }
}
