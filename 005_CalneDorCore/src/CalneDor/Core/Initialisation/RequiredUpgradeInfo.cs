/*
 * Read-only CSLA child describing one upgrade still to be applied; RequiredUpgradeList fills it
 * from an AvailableUpgradeDTO through FetchChild.
 */
using System;
using Csla;
using System.Threading.Tasks;
using CalneDor.Core.Initialisation.DataAccess;

namespace CalneDor.Core.Initialisation
{
    [Serializable]
    public class RequiredUpgradeInfo : ReadOnlyBase<RequiredUpgradeInfo>
    {
        #region Business Properties

        public string UpgradeReference { get => GetProperty(_upgradeReferenceProperty); }
        public int Sequence { get => GetProperty(_sequenceProperty); }

        #endregion
        #region Constructor

        /// <summary>
        /// Private, so instances come only from the data portal.
        /// </summary>
        private RequiredUpgradeInfo() { }

        #endregion
        #region Properties

        /// <summary>
        /// Registered by a name string rather than a lambda; each string must match its property's
        /// name.
        /// </summary>
        private static readonly PropertyInfo<string> _upgradeReferenceProperty = 
            RegisterProperty<string>(nameof(UpgradeReference));
        private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(nameof(Sequence));

        #endregion
        #region Data Access

        [FetchChild]
        private async Task DataPortal_FetchChild(AvailableUpgradeDTO data)
        {
            await LoadObjectAsync(data);
        }

        #endregion
        #region Load and Save Methods

        /// <summary>
        /// Copies both fields without checks, so a null reference stays null; the completed task
        /// lets the fetch method await it.
        /// </summary>
        private Task LoadObjectAsync(AvailableUpgradeDTO data)
        {
            LoadProperty(_upgradeReferenceProperty, data.UpgradeReference);
            LoadProperty(_sequenceProperty, data.Sequence);

            return Task.CompletedTask;
        }

        #endregion
    }
}
