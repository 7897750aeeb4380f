/*
 * Read-only snapshot of one mitigation and the element type of PotentialMitigationList. It holds
 * the same twelve values as the editable PotentialMitigationEdit but exposes only getters and has
 * no validation or save methods. The child data portal fills it once from a
 * PotentialMitigationDTO.
 */
using Csla;
using CalneDor.Core.Settings.PotentialRisks.DataAccess;
using System;
using System.Threading.Tasks;

namespace CalneDor.Core.Settings.PotentialRisks
{
    [Serializable]
    public class PotentialMitigationInfo : ReadOnlyBase<PotentialMitigationInfo>
    {
        #region Business Properties

        /// <summary>
        /// These managed fields match those of PotentialMitigationEdit one for one, so a DTO maps
        /// onto both classes in the same way. GetProperty in the getters still goes through CSLA's
        /// read authorization check.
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
        /// None of the properties has a setter, so values change only through LoadProperty during a
        /// fetch.
        /// </summary>
        public int PotentialMitigationId
        {
            get { return GetProperty(_potentialMitigationIdProperty); }
        }

        public string PotentialMitigationCode
        {
            get { return GetProperty(_potentialMitigationCodeProperty); }
        }

        public int PotentialRiskId
        {
            get { return GetProperty(_potentialRiskIdProperty); }
        }

        public string MitigationTitle
        {
            get { return GetProperty(_mitigationTitleProperty); }
        }

        public string MitigationApplicability
        {
            get { return GetProperty(_mitigationApplicabilityProperty); }
        }

        public string MitigationDescription
        {
            get { return GetProperty(_mitigationDescriptionProperty); }
        }

        /// <summary>
        /// Carried as loaded. The list adds every DTO the repository returns whatever this flag
        /// holds, so this class does no filtering on it.
        /// </summary>
        public bool IsVisible
        {
            get { return GetProperty(_isVisibleProperty); }
        }

        public int Sequence
        {
            get { return GetProperty(_sequenceProperty); }
        }

        /// <summary>
        /// Both timestamps are passed through exactly as the repository's DTO holds them; no
        /// conversion is done here.
        /// </summary>
        public DateTime CreatedAt
        {
            get { return GetProperty(_createdAtProperty); }
        }

        public string CreatedBy
        {
            get { return GetProperty(_createdByProperty); }
        }

        public DateTime UpdatedAt
        {
            get { return GetProperty(_updatedAtProperty); }
        }

        public string UpdatedBy
        {
            get { return GetProperty(_updatedByProperty); }
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Private, so instances come only from the data portal's FetchChild path.
        /// </summary>
        private PotentialMitigationInfo()
        { /* Require use of factory methods */ }

        #endregion

        #region Data Access
        /// <summary>
        /// Invoked by PotentialMitigationList for each DTO. No repository is needed because the DTO
        /// already holds every value.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChild(PotentialMitigationDTO data)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Assigns every field with LoadProperty, which skips authorization, and no rules are
        /// checked afterwards. A null DTO throws NullReferenceException at the first read. The
        /// method returns a completed task, so all the work is done synchronously.
        /// </summary>
        private Task LoadObjectAsync(PotentialMitigationDTO data)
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

            return Task.CompletedTask;
        }

        #endregion
    }
}
