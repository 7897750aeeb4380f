/*
 * Holds one design version status as a read-only row of DesignVersionStatusList. The child data
 * portal calls the fetch-child handler with a DTO, LoadObjectAsync copies its fields into
 * registered properties, and the getters read them back. IsDeletable is not taken from the DTO; it
 * is worked out from the status id during that load.
 */
namespace CalneDor.Core.Design
{
    using System;
    using System.Threading.Tasks;
    using Csla;
    using CalneDor.Core.Design.DataAccess;

    [Serializable]
    public class DesignVersionStatusInfo : ReadOnlyBase<DesignVersionStatusInfo>
    {
        #region Attributes
        private static readonly PropertyInfo<short> _designVersionStatusIdProperty = RegisterProperty<short>("DesignVersionStatusId");
        private static readonly PropertyInfo<string> _designVersionStatusCodeProperty = RegisterProperty<string>("DesignVersionStatusCode");
        private static readonly PropertyInfo<string> _designVersionStatusNameProperty = RegisterProperty<string>("DesignVersionStatusName");
        private static readonly PropertyInfo<bool> _canGenerateCodeProperty = RegisterProperty<bool>("CanGenerateCode");
        private static readonly PropertyInfo<bool> _isDeletableProperty = RegisterProperty<bool>("IsDeletable");
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>("CreatedAt");
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>("CreatedBy");
        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>("UpdatedAt");
        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>("UpdatedBy");
        #endregion

        #region Properties
        public short DesignVersionStatusId => GetProperty(_designVersionStatusIdProperty);
        public string DesignVersionStatusCode => GetProperty(_designVersionStatusCodeProperty);
        public string DesignVersionStatusName => GetProperty(_designVersionStatusNameProperty);
        public bool CanGenerateCode => GetProperty(_canGenerateCodeProperty);
        public bool IsDeletable => GetProperty(_isDeletableProperty);
        public DateTime CreatedAt => GetProperty(_createdAtProperty);
        public string CreatedBy => GetProperty(_createdByProperty);
        public DateTime UpdatedAt => GetProperty(_updatedAtProperty);
        public string UpdatedBy => GetProperty(_updatedByProperty);
        #endregion

        #region Constructor
        /// <summary>
        /// Private, so only the data portal creates instances.
        /// </summary>
        private DesignVersionStatusInfo()
        { /* Require use of factory methods */ }
        #endregion

        #region Data Access
        /// <summary>
        /// Reached through DataPortal.FetchChildAsync, both for repository rows and for the
        /// synthetic "All" entry that the list builds.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(DesignVersionStatusDTO data)
        {
            await LoadObjectAsync(data);
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// LoadProperty fills the values without authorization or rule checks, and the returned
        /// task is already complete.
        /// </summary>
        private Task LoadObjectAsync(DesignVersionStatusDTO data)
        {
            // Read properties
            LoadProperty(_designVersionStatusIdProperty, data.DesignVersionStatusId);
            LoadProperty(_designVersionStatusCodeProperty, data.DesignVersionStatusCode);
            LoadProperty(_designVersionStatusNameProperty, data.DesignVersionStatusName);
            LoadProperty(_canGenerateCodeProperty, data.CanGenerateCode);
            // A status is marked deletable only when its id is above 1: id 2 gives true, and id 1
            // gives false. The "All" entry that the list builds with id 0 also gives false.
            LoadProperty(_isDeletableProperty, data.DesignVersionStatusId > 1);
            LoadProperty(_createdAtProperty, data.CreatedAt);
            LoadProperty(_createdByProperty, data.CreatedBy);
            LoadProperty(_updatedAtProperty, data.UpdatedAt);
            LoadProperty(_updatedByProperty, data.UpdatedBy);

            return Task.CompletedTask;
        }
        #endregion
    }
}
