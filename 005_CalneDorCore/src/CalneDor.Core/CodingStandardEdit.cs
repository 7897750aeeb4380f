/*
 * Editable root object for one coding standard record. The static factories go through the CSLA
 * data portal, which calls the matching private create, fetch, insert, update or delete method;
 * all but create receive an injected ICodingStandardRepository. Values pass between the object and
 * the repository as CodingStandardDTO instances: LoadDTO builds them, and LoadObjectAsync or
 * LoadObjectChanges reads them back. The object owns a LanguageConfigurationEdits collection,
 * which is created or fetched with it and saved after it through FieldManager.UpdateChildren.
 * Create and fetch load their fields with property checks bypassed and then rerun the business
 * rules, so the validation state matches the loaded values.
 */
using Csla;
using CalneDor.Core.Languages.DataAccess;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using CalneDor.Validation.Core;

namespace CalneDor.Core.Languages
{
    /// <summary>
    /// Serializable so the data portal can move the object between client and server; BusinessBase
    /// supplies the new, dirty and validity tracking that the save methods below depend on.
    /// </summary>
    [Serializable]
    public class CodingStandardEdit : BusinessBase<CodingStandardEdit>
    {
        //Properties
        #region Property Declartion

        private static readonly PropertyInfo<int> _codingStandardIdProperty = RegisterProperty<int>(nameof(CodingStandardId));
        /// <summary>
        /// Callers can only read this value. It comes from the DTO on fetch or from the key the
        /// repository returns after insert, and it is zero on a newly created object until then.
        /// </summary>
        public int CodingStandardId
        {
            get { return GetProperty(_codingStandardIdProperty); }
        }

        private static readonly PropertyInfo<string> _codingStandardNameProperty = RegisterProperty<string>(nameof(CodingStandardName));
        /// <summary>
        /// CSLA turns these DataAnnotations attributes into validation rules. A new object starts
        /// with a null name, so the Required rule is broken and the object stays invalid until a
        /// name is set.
        /// </summary>
        [Required, MaxLength(100), CharacterSet("LatinFreeText")]
        public string CodingStandardName
        {
            get { return GetProperty(_codingStandardNameProperty); }
            set { SetProperty<string>(_codingStandardNameProperty, value); }
        }

        /// <summary>
        /// There is no public setter. The value is set on create and then replaced by whatever the
        /// repository returns after an insert or an update that reaches it.
        /// </summary>
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        [Required]
        public DateTime CreatedAt
        {
            get { return GetProperty(_createdAtProperty); }
        }

        /// <summary>
        /// Callers can set this, but create fills it from the current user's identity name. That
        /// name is null when no user or identity is present, which leaves the Required rule broken.
        /// </summary>
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
        [Required]
        public string CreatedBy
        {
            get { return GetProperty(_createdByProperty); }
            set { SetProperty<string>(_createdByProperty, value); }
        }

        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        [Required]
        public DateTime UpdatedAt
        {
            get { return GetProperty(_updatedAtProperty); }
        }

        /// <summary>
        /// Create fills this the same way as CreatedBy; on update the caller's value is sent
        /// unchanged, because nothing here refreshes it.
        /// </summary>
        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
        [Required]
        public string UpdatedBy
        {
            get { return GetProperty(_updatedByProperty); }
            set { SetProperty<string>(_updatedByProperty, value); }
        }

        /// <summary>
        /// Read with ReadProperty, so reading skips authorization checks; with no setter, only the
        /// data-access methods below replace the collection.
        /// </summary>
        private static readonly PropertyInfo<LanguageConfigurationEdits> _languageConfigurationEditsProperty = RegisterProperty<LanguageConfigurationEdits>(nameof(LanguageConfigurationEdits));
        public LanguageConfigurationEdits LanguageConfigurationEdits
        {
            get { return ReadProperty(_languageConfigurationEditsProperty); }
        }
        #endregion

        #region Properties
        #endregion

        #region Constructors

        private CodingStandardEdit()
        {
            /* Require use of factory methods*/
        }
        #endregion
        #region Factory Methods

        /// <summary>
        /// The portal runs DataPortal_CreateAsync, which is marked RunLocal, so the new object is
        /// built on the calling side with no server round trip.
        /// </summary>
        public async static Task<CodingStandardEdit> NewCodingStandardEditAsync()
        {
            return await DataPortal.CreateAsync<CodingStandardEdit>();
        }

        /// <summary>
        /// Factory method. Loads a <see cref="CodingStandardEdit"/> object from the database, based on given criteria.
        /// </summary>        
        /// <returns>A reference to the fetched <see cref="CodingStandardEdit"/> object.</returns>
        public async static Task<CodingStandardEdit> GetCodingStandardEditAsync(
            int codingStandardId)
        {
            // The id is wrapped in Criteria so the portal picks the fetch method that takes a
            // Criteria argument.
            return await DataPortal.FetchAsync<CodingStandardEdit>(
                new Criteria(codingStandardId));
        }
        /// <summary>
        /// Deletes by id without fetching the object first; the portal routes the Criteria to
        /// DataPortal_DeleteAsync, which passes only that id to the repository.
        /// </summary>
        public async static Task DeleteCodingStandardEditAsync(int codingStandardId)
        {
            await DataPortal.DeleteAsync<CodingStandardEdit>(
                new Criteria(codingStandardId));
        }
        #endregion
        #region Validation Rules

        /// <summary>
        /// Only the base rules are added, so the checks in force are the ones derived from the
        /// DataAnnotations attributes on the properties.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();


        }
        #endregion
        #region Data Access
        [Create]
        [RunLocal]
        private Task DataPortal_CreateAsync()
        {
            // Values are loaded without per-property rule checks or change handling; CheckRules
            // below then runs all the rules once.
            using (BypassPropertyChecks)
            {
                LoadProperty(_createdByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                // DateTime.Now gives local time and is read separately for each stamp, so
                // CreatedAt and UpdatedAt can differ by a few ticks.
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
                // Creating the collection here means a new standard never exposes a null
                // LanguageConfigurationEdits.
                LoadProperty(_languageConfigurationEditsProperty, DataPortal.CreateChild<LanguageConfigurationEdits>());
            }
            // With the name still null, the Required rule fails here, so IsValid is false until
            // CodingStandardName is assigned.
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        [Fetch]
        private async Task DataPortal_FetchAsync(Criteria criteria, [Inject]ICodingStandardRepository repository)
        {
            // The repository arrives through [Inject]; if none was supplied, this fails at once
            // with ArgumentNullException.
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
            var data = await repository.FetchAsync(
                criteria.CodingStandardId);
            await LoadObjectAsync(data);
        }
        /// <summary>
        /// Copies every DTO field, then fetches the LanguageConfigurationEdits collection keyed by
        /// the DTO's CodingStandardId, and finally reruns the rules on the loaded values.
        /// </summary>
        private async Task LoadObjectAsync(CodingStandardDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_codingStandardIdProperty, data.CodingStandardId);
                LoadProperty(_codingStandardNameProperty, data.CodingStandardName);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);
                var child = await DataPortal.FetchChildAsync<LanguageConfigurationEdits>(data.CodingStandardId);
                LoadProperty(_languageConfigurationEditsProperty, child);
            }
            BusinessRules.CheckRules();
        }
        /// <summary>
        /// Runs inside a TransactionScope at ReadCommitted with async flow enabled, so the
        /// repository insert and the child saves share one transaction across the awaits; the scope
        /// is not completed if any step throws.
        /// </summary>
        [Insert]
        [Transactional(Csla.TransactionalTypes.TransactionScope, Csla.TransactionIsolationLevel.ReadCommitted, System.Transactions.TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_InsertAsync([Inject] ICodingStandardRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
            var data = LoadDTO();
            data = await repository.InsertAsync(data);
            // Only the id and timestamps are taken back. This must come before UpdateChildren so
            // that children receiving this object as parent see the new id rather than zero.
            LoadObjectChanges(data);
            FieldManager.UpdateChildren(this);

        }
        [Update]
        [Transactional(Csla.TransactionalTypes.TransactionScope, Csla.TransactionIsolationLevel.ReadCommitted, System.Transactions.TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_UpdateAsync([Inject] ICodingStandardRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
            // IsSelfDirty ignores children. When only LanguageConfigurationEdits changed, the
            // repository update is skipped, but the children are still saved below.
            if (IsSelfDirty)
            {
                var data = LoadDTO();
                data = await repository.UpdateAsync(data);
                LoadObjectChanges(data);
            }
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// ReadProperty skips read authorization while the DTO is built; the child collection is
        /// not part of the DTO and is saved separately.
        /// </summary>
        private CodingStandardDTO LoadDTO()
        {
            return new CodingStandardDTO
            {
                CodingStandardId = ReadProperty(_codingStandardIdProperty),
                CodingStandardName = ReadProperty(_codingStandardNameProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty)
            };
        }
        /// <summary>
        /// Only the key and timestamps are copied back, so the name and user fields keep their
        /// in-memory values whatever the repository stored.
        /// </summary>
        private void LoadObjectChanges(CodingStandardDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_codingStandardIdProperty, data.CodingStandardId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }
        [Delete]
        private async Task DataPortal_DeleteAsync(Criteria criteria, [Inject] ICodingStandardRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            await repository.DeleteAsync(criteria.CodingStandardId);

        }
        /// <summary>
        /// Serializable CSLA criteria that carries the id to the fetch and delete methods; CSLA
        /// serialization needs the public parameterless constructor.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            private static readonly PropertyInfo<int> _codingStandardIdProperty = RegisterProperty<int>(nameof(CodingStandardId));
            public int CodingStandardId
            {
                get { return ReadProperty(_codingStandardIdProperty); }
                private set { LoadProperty(_codingStandardIdProperty, value); }
            }
            public Criteria() { }
            public Criteria(int codingStandardId)
            {
                this.CodingStandardId = codingStandardId;
            }
        }
        #endregion
        #region Auth Methods
     
        #region Authorization Rules


        /// <summary>
        /// CSLA finds this static method by name and calls it per type; each of the four object
        /// actions (get, create, edit, delete) requires the caller to be in the Users role.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            Csla.Rules.BusinessRules.AddRule(typeof(CodingStandardEdit),
        new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.GetObject, new string[] { "Users" }));
            Csla.Rules.BusinessRules.AddRule(typeof(CodingStandardEdit),
            new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.CreateObject, new string[] { "Users" }));
            Csla.Rules.BusinessRules.AddRule(typeof(CodingStandardEdit),
        new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.EditObject, new string[] { "Users" }));
            Csla.Rules.BusinessRules.AddRule(typeof(CodingStandardEdit),
        new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.DeleteObject, new string[] { "Users" }));
        }
        #endregion

        #endregion





    }
}
