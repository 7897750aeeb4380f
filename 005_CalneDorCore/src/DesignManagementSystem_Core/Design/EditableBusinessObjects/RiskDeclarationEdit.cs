/*
 * Defines an editable CSLA business object for one risk declaration tied to a design version, with
 * all persistence going through the CSLA data portal. The static factories call the data portal,
 * which picks the private [Create], [Fetch] or [Delete] method that matches the criteria type and
 * injects the repositories. Saving the object routes to [Insert] or [Update]. A new declaration is
 * either blank or pre-filled from a potential risk and a chosen subset of its mitigations, and
 * each create or fetch path ends by running the business rules so validation state is current.
 * Values move to and from the repository as RiskDeclarationDTO objects through LoadDTO,
 * LoadObjectAsync and LoadObjectChanges.
 */
using CalneDor.Core.Design.DataAccess;
using CalneDor.Core.Settings.PotentialRisks.DataAccess;
using CalneDor.Validation.Core;
using Csla;
using Csla.Core;
using Csla.Rules;
using Csla.Rules.CommonRules;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Threading.Tasks;
using System.Transactions;

namespace CalneDor.Core.Design
{
    /// <summary>
    /// The key and audit fields RiskDeclarationId, DesignVersionId, CreatedAt and UpdatedAt have
    /// only getters and are set solely through LoadProperty in the data access methods, while the
    /// editable text fields carry data-annotation attributes that become validation rules.
    /// </summary>
    [Serializable]
    public class RiskDeclarationEdit : BusinessBase<RiskDeclarationEdit>
    {
        #region Business Properties

        /// <summary>
        /// Zero on a new object until DataPortal_Insert copies back the key that the repository
        /// returns.
        /// </summary>
        private static readonly PropertyInfo<int> RiskDeclarationIdProperty = RegisterProperty<int>(nameof(RiskDeclarationId));
        public int RiskDeclarationId
        {
            get { return GetProperty(RiskDeclarationIdProperty); }
        }

        private static readonly PropertyInfo<int> DesignVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
        public int DesignVersionId
        {
            get { return GetProperty(DesignVersionIdProperty); }
        }

        private static readonly PropertyInfo<string?> RiskTitleProperty = RegisterProperty<string?>(nameof(RiskTitle));
        /// <summary>
        /// Required rejects null and empty text, so a title must be set before the object is valid,
        /// and MaxLength caps it at 250 characters.
        /// </summary>
        [Required]
        [MaxLength(250)]
        [CharacterSet("LatinFreeText")]
        public string? RiskTitle
        {
            get { return GetProperty(RiskTitleProperty); }
            set { SetProperty(RiskTitleProperty, value); }
        }

        private static readonly PropertyInfo<string?> RiskDescriptionProperty = RegisterProperty<string?>(nameof(RiskDescription));
        [Required]
        [CharacterSet("LatinFreeTextMultiLine")]
        public string? RiskDescription
        {
            get { return GetProperty(RiskDescriptionProperty); }
            set { SetProperty(RiskDescriptionProperty, value); }
        }

        private static readonly PropertyInfo<string?> MitigationDescriptionProperty = RegisterProperty<string?>(nameof(MitigationDescription));
        /// <summary>
        /// When built from potentials this holds the selected mitigation descriptions joined by
        /// BuildPotentialMitigationsString; it is empty if none were selected, which Required then
        /// reports as broken.
        /// </summary>
        [Required]
        [CharacterSet("LatinFreeTextMultiLine")]
        public string? MitigationDescription
        {
            get { return GetProperty(MitigationDescriptionProperty); }
            set { SetProperty(MitigationDescriptionProperty, value); }
        }

        /// <summary>
        /// No create path sets this, so a new declaration starts at 0 until a caller assigns it.
        /// </summary>
        private static readonly PropertyInfo<int> SequenceProperty = RegisterProperty<int>(nameof(Sequence));
        public int Sequence
        {
            get { return GetProperty(SequenceProperty); }
            set { SetProperty(SequenceProperty, value); }
        }

        private static readonly PropertyInfo<DateTime> CreatedAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        [Required]
        public DateTime CreatedAt
        {
            get { return GetProperty(CreatedAtProperty); }
        }

        private static readonly PropertyInfo<string?> CreatedByProperty = RegisterProperty<string?>(nameof(CreatedBy));
        /// <summary>
        /// Filled from the current user's identity name on create; with no user or identity it is
        /// null and fails the Required rule.
        /// </summary>
        [Required]
        public string? CreatedBy
        {
            get { return GetProperty(CreatedByProperty); }
            set { SetProperty(CreatedByProperty, value); }
        }

        private static readonly PropertyInfo<DateTime> UpdatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        [Required]
        public DateTime UpdatedAt
        {
            get { return GetProperty(UpdatedAtProperty); }
        }

        private static readonly PropertyInfo<string?> UpdatedByProperty = RegisterProperty<string?>(nameof(UpdatedBy));
        [Required]
        public string? UpdatedBy
        {
            get { return GetProperty(UpdatedByProperty); }
            set { SetProperty(UpdatedByProperty, value); }
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Private so that instances come only from the data portal through the static factories
        /// below.
        /// </summary>
        private RiskDeclarationEdit()
        { /* Require use of factory method */ }

        /// <summary>
        /// Runs DataPortal_Create(CreateCriteria), which is marked RunLocal and so executes in the
        /// calling process.
        /// </summary>
        public static async Task<RiskDeclarationEdit> NewRiskDeclarationEditAsync(int designVersionId)
        {
            return await DataPortal.CreateAsync<RiskDeclarationEdit>(new CreateCriteria(designVersionId));
        }

        /// <summary>
        /// The criteria carry the potential risk to copy from and the ids of its mitigations to
        /// include; the data portal dispatches them to the CreateFromPotentialsCriteria overload of
        /// DataPortal_Create.
        /// </summary>
        public static async Task<RiskDeclarationEdit> NewRiskDeclarationEditAsync(int designVersionId, int potentialRiskId, IList<int> potentialMitigationIds)
        {
            return await DataPortal.CreateAsync<RiskDeclarationEdit>(new CreateFromPotentialsCriteria(designVersionId, potentialRiskId, potentialMitigationIds));
        }

        public static async Task<RiskDeclarationEdit> GetRiskDeclarationEditAsync(int riskDeclarationId)
        {
            return await DataPortal.FetchAsync<RiskDeclarationEdit>(new Criteria(riskDeclarationId));
        }

        /// <summary>
        /// Deletes by id without loading the object first.
        /// </summary>
        public static async Task DeleteRiskDeclarationEditAsync(int riskDeclarationId)
        {
            await DataPortal.DeleteAsync<RiskDeclarationEdit>(new Criteria(riskDeclarationId));
        }

        #endregion

        #region Business Rules

        /// <summary>
        /// The base call registers the rules declared by the data-annotation attributes on the
        /// properties; without it the Required, MaxLength and CharacterSet checks would not run.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }

        /// <summary>
        /// CSLA finds this static method by name; each of the four object-level actions is granted
        /// only to principals in the Users role.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static new void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(RiskDeclarationEdit), new IsInRole(AuthorizationActions.CreateObject, "Users"));
            BusinessRules.AddRule(typeof(RiskDeclarationEdit), new IsInRole(AuthorizationActions.GetObject, "Users"));
            BusinessRules.AddRule(typeof(RiskDeclarationEdit), new IsInRole(AuthorizationActions.EditObject, "Users"));
            BusinessRules.AddRule(typeof(RiskDeclarationEdit), new IsInRole(AuthorizationActions.DeleteObject, "Users"));
        }

        #endregion

        #region Data Access

        /// <summary>
        /// RunLocal keeps this on the client; it reads no repository data, and the injected
        /// repository is only null-checked.
        /// </summary>
        [Create]
        [RunLocal]
        private Task DataPortal_Create(CreateCriteria criteria, [Inject] IRiskDeclarationRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // BypassPropertyChecks suspends rule and authorization checks while the fields are
            // loaded, so the rules run once afterwards in CheckRules.
            using (BypassPropertyChecks)
            {
                LoadProperty(CreatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                LoadProperty(UpdatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                // CreatedAt and UpdatedAt come from two separate DateTime.Now calls in local time,
                // so they can differ slightly.
                LoadProperty(CreatedAtProperty, DateTime.Now);
                LoadProperty(UpdatedAtProperty, DateTime.Now);
                LoadProperty(DesignVersionIdProperty, criteria.DesignVersionId);
            }
            // Running the rules now marks the empty title and descriptions as broken, so a new
            // object reports itself invalid until they are filled.
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Not RunLocal, so with a remote data portal this runs on the side where the potential
        /// risk and mitigation repositories are injected.
        /// </summary>
        [Create]
        private async Task DataPortal_Create(CreateFromPotentialsCriteria criteria,
            [Inject] IPotentialRiskRepository riskRepository,
            [Inject] IPotentialMitigationRepository mitigationRepository)
        {
            if (riskRepository == null)
                throw new ArgumentNullException(nameof(riskRepository));
            if (mitigationRepository == null)
                throw new ArgumentNullException(nameof(mitigationRepository));

            PotentialRiskDTO riskData;
            using (BypassPropertyChecks)
            {
                riskData = await riskRepository.FetchAsync(criteria.PotentialRiskId);
                // Mitigations are fetched by the potential risk id, so only that risk's
                // mitigations can be chosen, and ids in the criteria that match none of them are
                // ignored.
                var mitigationData = await mitigationRepository.FetchListAsync(criteria.PotentialRiskId);

                // InitialiseObjectAsync runs CheckRules too, but the audit fields and design
                // version are loaded after it, so the CheckRules at the end of this method is the
                // one that sees the complete object.
                await InitialiseObjectAsync(riskData, mitigationData, criteria.PotentialMitigationIds);

                LoadProperty(CreatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                LoadProperty(UpdatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                LoadProperty(CreatedAtProperty, DateTime.Now);
                LoadProperty(UpdatedAtProperty, DateTime.Now);
                LoadProperty(DesignVersionIdProperty, criteria.DesignVersionId);
            }
            BusinessRules.CheckRules();
        }

        [Fetch]
        private async Task DataPortal_Fetch(Criteria criteria, [Inject] IRiskDeclarationRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var data = await repository.FetchAsync(criteria.RiskDeclarationId);
            // LoadObjectAsync overwrites every field and reruns the rules, so stored data that
            // breaks a rule shows as broken on the fetched object.
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Copies every DTO field into the object, including the read-only key and audit values
        /// that no setter can reach.
        /// </summary>
        private Task LoadObjectAsync(RiskDeclarationDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(RiskDeclarationIdProperty, data.RiskDeclarationId);
                LoadProperty(DesignVersionIdProperty, data.DesignVersionId);
                LoadProperty(RiskTitleProperty, data.RiskTitle);
                LoadProperty(RiskDescriptionProperty, data.RiskDescription);
                LoadProperty(MitigationDescriptionProperty, data.MitigationDescription);
                LoadProperty(SequenceProperty, data.Sequence);
                LoadProperty(CreatedAtProperty, data.CreatedAt);
                LoadProperty(CreatedByProperty, data.CreatedBy);
                LoadProperty(UpdatedAtProperty, data.UpdatedAt);
                LoadProperty(UpdatedByProperty, data.UpdatedBy);
            }
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Fills only the title and the two descriptions from the potential risk and leaves the
        /// audit fields and design version to the caller.
        /// </summary>
        private Task InitialiseObjectAsync(
            PotentialRiskDTO riskData,
            IList<PotentialMitigationDTO> potentialMitigations,
            IList<int> potentialMitigationIds)
        {

            using (BypassPropertyChecks)
            {
                LoadProperty(RiskTitleProperty, riskData.RiskTitle);
                LoadProperty(RiskDescriptionProperty, riskData.RiskDescription);
                LoadProperty(MitigationDescriptionProperty, BuildPotentialMitigationsString(potentialMitigations, potentialMitigationIds));
            }
            BusinessRules.CheckRules();
            return Task.CompletedTask;

        }

        /// <summary>
        /// Joins the descriptions of the mitigations whose id is in potentialMitigationIds, in the
        /// order of potentialMitigations rather than of the id list, with a blank line between
        /// entries and a newline at the end. Example: mitigations 1 A, 2 B, 3 C with ids {3, 1}
        /// give A, newline, blank line, C, newline. Duplicate ids add nothing extra, and an empty
        /// id list or mitigation list yields an empty string.
        /// </summary>
        private string BuildPotentialMitigationsString(IList<PotentialMitigationDTO> potentialMitigations, IList<int> potentialMitigationIds)
        {
            var sb = new StringBuilder();
            foreach(var potentialMitigation in potentialMitigations)
            {
                if(potentialMitigationIds.Contains(potentialMitigation.PotentialMitigationId))
                {
                    // The extra line break before each entry after the first, added to
                    // AppendLine's own, leaves one blank line between descriptions.
                    if (sb.Length > 0)
                        sb.AppendLine();
                    sb.AppendLine(potentialMitigation.MitigationDescription);
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Runs inside a TransactionScope at ReadCommitted with async flow enabled, so the ambient
        /// transaction survives the awaits and the repository insert and any child updates commit
        /// or roll back together.
        /// </summary>
        [Insert]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_Insert([Inject] IRiskDeclarationRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var data = LoadDTO();
            // The repository returns a DTO carrying the values it stored, such as the new key and
            // the timestamps.
            data = await repository.InsertAsync(data);
            // Only the id and timestamps are copied back, and the other fields keep the values
            // that were sent.
            LoadObjectChanges(data);
            // Saves any child objects held in the field manager within the same transaction.
            FieldManager.UpdateChildren(this);
        }

        [Update]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_Update([Inject] IRiskDeclarationRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // A clean object skips the repository call, but children are still updated below
            // because their changes don't make the parent self-dirty.
            if (IsSelfDirty)
            {
                var data = LoadDTO();
                data = await repository.UpdateAsync(data);
                LoadObjectChanges(data);
            }

            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Uses ReadProperty so that building the snapshot skips read-authorization checks.
        /// </summary>
        private RiskDeclarationDTO LoadDTO()
        {
            return new RiskDeclarationDTO()
            {
                RiskDeclarationId = ReadProperty(RiskDeclarationIdProperty),
                DesignVersionId = ReadProperty(DesignVersionIdProperty),
                RiskTitle = ReadProperty(RiskTitleProperty),
                RiskDescription = ReadProperty(RiskDescriptionProperty),
                MitigationDescription = ReadProperty(MitigationDescriptionProperty),
                Sequence = ReadProperty(SequenceProperty),
                CreatedAt = ReadProperty(CreatedAtProperty),
                CreatedBy = ReadProperty(CreatedByProperty),
                UpdatedAt = ReadProperty(UpdatedAtProperty),
                UpdatedBy = ReadProperty(UpdatedByProperty)
            };
        }

        /// <summary>
        /// Bypassing checks lets the read-only key and timestamp fields be refreshed without
        /// triggering rules.
        /// </summary>
        private void LoadObjectChanges(RiskDeclarationDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(RiskDeclarationIdProperty, data.RiskDeclarationId);
                LoadProperty(CreatedAtProperty, data.CreatedAt);
                LoadProperty(UpdatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// The static factory reaches this with a Criteria, and the object itself is never loaded.
        /// </summary>
        [Delete]
        private async Task DataPortal_Delete(Criteria criteria, [Inject] IRiskDeclarationRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            await repository.DeleteAsync(criteria.RiskDeclarationId);
        }


        #endregion

        #region Criteria

        /// <summary>
        /// The criteria types keep their values in registered managed properties so that CSLA can
        /// serialize them across the data portal.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            public Criteria(int riskDeclarationId)
            {
                RiskDeclarationId = riskDeclarationId;
            }

            private static readonly PropertyInfo<int> RiskDeclarationIdProperty = RegisterProperty<int>(nameof(RiskDeclarationId));
            public int RiskDeclarationId
            {
                get { return ReadProperty(RiskDeclarationIdProperty); }
                private set { LoadProperty(RiskDeclarationIdProperty, value); }
            }
        }

        [Serializable]
        private class CreateCriteria : CriteriaBase<CreateCriteria>
        {
            public CreateCriteria(int designVersionId)
            {
                DesignVersionId = designVersionId;
            }

            private static readonly PropertyInfo<int> DesignVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
            public int DesignVersionId
            {
                get { return ReadProperty(DesignVersionIdProperty); }
                private set { LoadProperty(DesignVersionIdProperty, value); }
            }
        }

        [Serializable]
        private class CreateFromPotentialsCriteria : CriteriaBase<CreateFromPotentialsCriteria>
        {
            public CreateFromPotentialsCriteria(int designVersionId, int potentialRiskId, IList<int> potentialMitigationIds)
            {
                DesignVersionId = designVersionId;
                PotentialRiskId = potentialRiskId;
                // Builds a new MobileList from the caller's list, a type the CSLA serializer can
                // carry, so later changes to the caller's list don't reach the criteria.
                PotentialMitigationIds = new MobileList<int>(potentialMitigationIds);
            }

            private static readonly PropertyInfo<int> DesignVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
            public int DesignVersionId
            {
                get { return ReadProperty(DesignVersionIdProperty); }
                private set { LoadProperty(DesignVersionIdProperty, value); }
            }
            private static readonly PropertyInfo<int> PotentialRiskIdProperty = RegisterProperty<int>(nameof(PotentialRiskId));
            public int PotentialRiskId
            {
                get { return ReadProperty(PotentialRiskIdProperty); }
                private set { LoadProperty(PotentialRiskIdProperty, value); }
            }
            private static readonly PropertyInfo<MobileList<int>> PotentialMitigationIdsProperty = RegisterProperty<MobileList<int>>(nameof(PotentialMitigationIds));
            public MobileList<int> PotentialMitigationIds
            {
                get { return ReadProperty(PotentialMitigationIdsProperty); }
                private set { LoadProperty(PotentialMitigationIdsProperty, value); }
            }
        }

        #endregion
    }
}
