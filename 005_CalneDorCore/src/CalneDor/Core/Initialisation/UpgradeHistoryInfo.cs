/*
 * Read-only CSLA child holding one upgrade history record. UpgradeHistoryList creates each
 * instance through FetchChild, which copies the values from an UpgradeHistoryDTO into the
 * registered properties. Nothing can change them afterwards.
 */
using System;
using Csla;
using System.Threading.Tasks;
using CalneDor.Core.Initialisation.DataAccess;
using CalneDor.Validation.Core;

namespace CalneDor.Core.Initialisation
{
    [Serializable]
    public class UpgradeHistoryInfo : ReadOnlyBase<UpgradeHistoryInfo>
    {
        #region Business Properties

        /// <summary>
        /// Each getter reads through GetProperty, which applies CSLA read authorization for that
        /// property.
        /// </summary>
        public int UpgradeHistoryId { get => GetProperty(_upgradeHistoryIdProperty); }
        public string UpgradeReference { get => GetProperty(_upgradeReferenceProperty); }
        public int UpgradeOutcome { get => GetProperty(_upgradeOutcomeProperty); }
        public DateTime CreatedAt { get => GetProperty(_createdAtProperty); }
        public string CreatedBy { get => GetProperty(_createdByProperty); }
        public DateTime UpdatedAt { get => GetProperty(_updatedAtProperty); }
        public string UpdatedBy { get => GetProperty(_updatedByProperty); }

        #endregion
        #region Constructor

        /// <summary>
        /// Private, so instances come only from the data portal.
        /// </summary>
        private UpgradeHistoryInfo() { }

        #endregion
        #region Properties

        /// <summary>
        /// Registered by a name string; each string must match its property's name.
        /// </summary>
        private static readonly PropertyInfo<int> _upgradeHistoryIdProperty = 
            RegisterProperty<int>(nameof(UpgradeHistoryId));
        private static readonly PropertyInfo<string> _upgradeReferenceProperty = 
            RegisterProperty<string>(nameof(UpgradeReference));
        private static readonly PropertyInfo<int> _upgradeOutcomeProperty = RegisterProperty<int>(nameof(UpgradeOutcome));
        private static readonly PropertyInfo<DateTime> _createdAtProperty = 
            RegisterProperty<DateTime>(nameof(CreatedAt));
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
        private static readonly PropertyInfo<DateTime> _updatedAtProperty = 
            RegisterProperty<DateTime>(nameof(UpdatedAt));
        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));

        #endregion
        #region Data Access

        /// <summary>
        /// Called by the data portal when UpgradeHistoryList requests a child with a DTO argument.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChild(UpgradeHistoryDTO data)
        {
            await LoadObjectAsync(data);
        }

        #endregion
        #region Load and Save Methods

        /// <summary>
        /// Copies the DTO's fields one-to-one without validation and returns a completed task,
        /// since nothing needs awaiting.
        /// </summary>
        private Task LoadObjectAsync(UpgradeHistoryDTO data)
        {
            LoadProperty(_upgradeHistoryIdProperty, data.UpgradeHistoryId);
            LoadProperty(_upgradeReferenceProperty, data.UpgradeReference);
            LoadProperty(_upgradeOutcomeProperty, data.UpgradeOutcome);
            LoadProperty(_createdAtProperty, data.CreatedAt);
            LoadProperty(_createdByProperty, data.CreatedBy);

            return Task.CompletedTask;
        }

        #endregion
    }
}
