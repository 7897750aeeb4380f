/*
 * Editable child record of one mitigation that belongs to a potential risk, kept in CSLA managed
 * properties and saved through IPotentialMitigationRepository. The parent collection drives its
 * life cycle. Create fills the audit fields and fetch copies a DTO into the properties. Insert,
 * update and delete-self run when the parent risk is saved: each turns the properties into a DTO
 * with LoadDTO, and after a write LoadObjectChanges copies back the key and timestamps the
 * repository returns. Validation comes from the data annotation attributes on the properties and
 * is rerun after every create or load.
 */
using Csla;
using CalneDor.Core.Settings.PotentialRisks.DataAccess;
using CalneDor.Validation.Core;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;


namespace CalneDor.Core.Settings.PotentialRisks
{
    [Serializable]
    public class PotentialMitigationEdit : BusinessBase<PotentialMitigationEdit>
    {
        #region Business Properties

        /// <summary>
        /// Each PropertyInfo registers one managed field. GetProperty and SetProperty in the public
        /// properties go through CSLA's authorization and rule checks, while LoadProperty and
        /// ReadProperty in the data access code skip them.
        /// </summary>
        private static readonly PropertyInfo<int> _potentialMitigationIdProperty = RegisterProperty<int>(nameof(PotentialMitigationId));
        private static readonly PropertyInfo<string> _potentialMitigationCodeProperty = RegisterProperty<string>(nameof(PotentialMitigationCode));
        private static readonly PropertyInfo<int> _potentialRiskIdProperty = RegisterProperty<int>(nameof(PotentialRiskId));
        private static readonly PropertyInfo<string> _mitigationTitleProperty = RegisterProperty<string>(nameof(MitigationTitle));
        private static readonly PropertyInfo<string> _mitigationApplicabilityProperty = RegisterProperty<string>(nameof(MitigationApplicability));
        private static readonly PropertyInfo<string> _mitigationDescriptionProperty = RegisterProperty<string>(nameof(MitigationDescription));
        private static readonly PropertyInfo<bool> _isVisibleProperty = RegisterProperty<bool>(nameof(IsVisible));
        private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(nameof(Sequence));
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));

        /// <summary>
        /// Read-only to callers. The value comes only from a fetched DTO or from the repository's
        /// result after an insert, and it stays 0 on a new object until then.
        /// </summary>
        public int PotentialMitigationId
        {
            get { return GetProperty(_potentialMitigationIdProperty); }
        }

        /// <summary>
        /// These attributes become validation rules through the base AddBusinessRules call, so an
        /// empty or over-long code leaves the object invalid.
        /// </summary>
        [Required]
        [MaxLength(100)]
        [CharacterSet("LatinFreeText")]

        public string PotentialMitigationCode
        {
            get { return GetProperty(_potentialMitigationCodeProperty); }
            set { SetProperty(_potentialMitigationCodeProperty, value); }
        }

        /// <summary>
        /// Foreign key of the owning risk. DataPortal_Insert overwrites it with the parent's
        /// PotentialRiskId, so a value set here before the first save does not reach the
        /// repository.
        /// </summary>
        public int PotentialRiskId
        {
            get { return GetProperty(_potentialRiskIdProperty); }
            set { SetProperty(_potentialRiskIdProperty, value); }
        }

        [Required]
        [MaxLength(250)]
        [CharacterSet("LatinFreeText")]

        public string MitigationTitle
        {
            get { return GetProperty(_mitigationTitleProperty); }
            set { SetProperty(_mitigationTitleProperty, value); }
        }

        [Required]
        [MaxLength(500)]
        [CharacterSet("LatinFreeTextMultiLine")]

        public string MitigationApplicability
        {
            get { return GetProperty(_mitigationApplicabilityProperty); }
            set { SetProperty(_mitigationApplicabilityProperty, value); }
        }

        /// <summary>
        /// No MaxLength is declared here, unlike the other text fields, so only the Required and
        /// CharacterSet attributes apply.
        /// </summary>
        [Required]
        [CharacterSet("LatinFreeTextMultiLine")]

        public string MitigationDescription
        {
            get { return GetProperty(_mitigationDescriptionProperty); }
            set { SetProperty(_mitigationDescriptionProperty, value); }
        }

        public bool IsVisible
        {
            get { return GetProperty(_isVisibleProperty); }
            set { SetProperty(_isVisibleProperty, value); }
        }

        /// <summary>
        /// Position among the risk's mitigations. The owning collection's AddNewCore assigns one
        /// more than the highest existing value.
        /// </summary>
        public int Sequence
        {
            get { return GetProperty(_sequenceProperty); }
            set { SetProperty(_sequenceProperty, value); }
        }

        /// <summary>
        /// Getter only. It is set by DataPortal_Create, by loading a DTO, and from the repository's
        /// result after an insert or update.
        /// </summary>
        [Required]
        public DateTime CreatedAt
        {
            get { return GetProperty(_createdAtProperty); }
        }

        /// <summary>
        /// Filled on create from the current user's identity name, which is null when no user or
        /// identity is set, and Required then reports it as broken.
        /// </summary>
        [Required]
        public string CreatedBy
        {
            get { return GetProperty(_createdByProperty); }
            set { SetProperty(_createdByProperty, value); }
        }

        /// <summary>
        /// Like CreatedAt, it is replaced from the repository's returned DTO after each insert or
        /// update, so it holds whatever the repository stored.
        /// </summary>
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
        #endregion

        #region Factory Methods

        /// <summary>
        /// Private, so instances come only from the data portal, which calls it by reflection
        /// before a CreateChild or FetchChild method.
        /// </summary>
        private PotentialMitigationEdit()
        { /* Require use of factory methods */ }

        #endregion

        #region Validation Rules

        protected override void AddBusinessRules()
        {
            // The base implementation registers the data annotation attributes above as rules; no
            // further rules are added.
            base.AddBusinessRules();

        }

        #endregion

        #region Authorization Rules
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {

        }

        #endregion

        #region Data Access

        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            private static readonly PropertyInfo<int> _potentialMitigationIdProperty = RegisterProperty<int>(nameof(PotentialMitigationId));

            public int PotentialMitigationId
            {
                get { return ReadProperty(_potentialMitigationIdProperty); }
                private set { LoadProperty(_potentialMitigationIdProperty, value); }
            }

            public Criteria(int potentialMitigationId)
            {
                PotentialMitigationId = potentialMitigationId;
            }
        }

        /// <summary>
        /// Runs when the parent collection adds a new item.
        /// </summary>
        [CreateChild]
        private Task DataPortal_Create([Inject] IPotentialMitigationRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // Property checks are bypassed while the audit values are loaded, including the
            // getter-only CreatedAt and UpdatedAt. The rules are then checked once afterwards.
            // IsVisible starts as true.
            using (BypassPropertyChecks)
            {
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
                LoadProperty(_isVisibleProperty, true);
        }

            // The rules run once on the filled object, so a new item starts invalid until its
            // code, title, applicability and description are set.
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        [FetchChild]
        private async Task DataPortal_FetchChild(PotentialMitigationDTO data, [Inject] IPotentialMitigationRepository repository)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Copies every DTO field into the matching property without checks per field, then checks
        /// all rules once so any broken rules in stored data show at once. A null DTO throws
        /// NullReferenceException at the first read.
        /// </summary>
        private Task LoadObjectAsync(PotentialMitigationDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_potentialMitigationIdProperty, data.PotentialMitigationId);
                LoadProperty(_potentialMitigationCodeProperty, data.PotentialMitigationCode);
                LoadProperty(_potentialRiskIdProperty, data.PotentialRiskId);
                LoadProperty(_mitigationTitleProperty, data.MitigationTitle);
                LoadProperty(_mitigationApplicabilityProperty, data.MitigationApplicability);
                LoadProperty(_mitigationDescriptionProperty, data.MitigationDescription);
                LoadProperty(_isVisibleProperty, data.IsVisible);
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
        /// Called when the parent risk saves a child that has not been inserted yet. The parent's
        /// key is copied in first so the DTO carries the right foreign key, and the repository's
        /// returned DTO then supplies the generated id and timestamps.
        /// </summary>
        [InsertChild]
        private void DataPortal_Insert(PotentialRiskEdit parent, [Inject] IPotentialMitigationRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            LoadProperty(_potentialRiskIdProperty, parent.PotentialRiskId);

            var data = LoadDTO();


            data = repository.Insert(data);

            LoadObjectChanges(data);

            // Saves any child objects held in this object's field manager, passing this object as
            // their parent.
            FieldManager.UpdateChildren(this);
        }

        [UpdateChild]
        private void DataPortal_Update(PotentialRiskEdit parent, [Inject] IPotentialMitigationRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // The repository write happens only when this object's own properties changed;
            // UpdateChildren still runs so that changed children are saved.
            if (IsSelfDirty)
            {
                var data = LoadDTO();

                data = repository.Update(data);

                LoadObjectChanges(data);
            }

            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Builds a new DTO from all twelve properties with ReadProperty, which skips authorization
        /// so that every value is copied.
        /// </summary>
        private PotentialMitigationDTO LoadDTO()
        {
            return new PotentialMitigationDTO()
            {
                PotentialMitigationId = ReadProperty(_potentialMitigationIdProperty),
                PotentialMitigationCode = ReadProperty(_potentialMitigationCodeProperty),
                PotentialRiskId = ReadProperty(_potentialRiskIdProperty),
                MitigationTitle = ReadProperty(_mitigationTitleProperty),
                MitigationApplicability = ReadProperty(_mitigationApplicabilityProperty),
                MitigationDescription = ReadProperty(_mitigationDescriptionProperty),
                IsVisible = ReadProperty(_isVisibleProperty),
                Sequence = ReadProperty(_sequenceProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty)
            };
        }

        /// <summary>
        /// Takes back only the values the repository produces: the key and both timestamps.
        /// CreatedBy, UpdatedBy and the text fields keep their in-memory values.
        /// </summary>
        private void LoadObjectChanges(PotentialMitigationDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_potentialMitigationIdProperty, data.PotentialMitigationId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// Called when the parent risk is saved after this item was removed from its list. It
        /// deletes the stored row by the key the object currently holds.
        /// </summary>
        [DeleteSelfChild]
        private void DataPortal_DeleteSelf(PotentialRiskEdit parent, [Inject] IPotentialMitigationRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }


            var potentialMitigationId = ReadProperty(_potentialMitigationIdProperty);
            repository.Delete(potentialMitigationId);
        }

        #endregion
    }
}
