/*
 * Holds one design version as a read-only business object that a parent list fills from a
 * DesignVersionDTO through the CSLA child data portal. The fetch-child handler passes the DTO to
 * LoadObjectAsync, which copies each DTO field into a registered property with LoadProperty. The
 * public getters then read those values back through GetProperty. Nothing else sets the values, so
 * an instance keeps what it was fetched with, and DisplayVersion and DesignVersionStatusName are
 * computed in their getters rather than stored.
 */
namespace CalneDor.Core.Design
{
    using System;
    using System.Threading.Tasks;
    using Csla;
    using CalneDor.Core.Design.DataAccess;

    /// <summary>
    /// Read only object 
    /// </summary>
    [Serializable]
    public class DesignVersionInfo : ReadOnlyBase<DesignVersionInfo>
    {
        #region Attributes

        /// <summary>
        /// Each PropertyInfo is the static key that GetProperty and LoadProperty use to reach one
        /// stored value; the keys are shared by all instances, while the values belong to each
        /// instance.
        /// </summary>
        private static readonly PropertyInfo<int> _designVersionIdProperty = RegisterProperty<int>("DesignVersionId");
        private static readonly PropertyInfo<int> _designIdProperty = RegisterProperty<int>("DesignId");
        private static readonly PropertyInfo<string> _creationReasonProperty = RegisterProperty<string>("CreationReason");
        private static readonly PropertyInfo<int> _majorVersionProperty = RegisterProperty<int>("MajorVersion");
        private static readonly PropertyInfo<int> _minorVersionProperty = RegisterProperty<int>("MinorVersion");
        private static readonly PropertyInfo<short> _designVersionStatusIdProperty = RegisterProperty<short>("DesignVersionStatusId");
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>("CreatedAt");
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>("CreatedBy");
        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>("UpdatedAt");
        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>("UpdatedBy");

        #endregion

        #region Properties
        public int DesignVersionId => GetProperty(_designVersionIdProperty);
        public int DesignId => GetProperty(_designIdProperty);
        public int MajorVersion => GetProperty(_majorVersionProperty);
        public int MinorVersion => GetProperty(_minorVersionProperty);
        /// <summary>
        /// Joins the two numbers with a dot, so MajorVersion 2 and MinorVersion 5 give "2.5"; it is
        /// recomputed on every read.
        /// </summary>
        public string DisplayVersion => string.Format("{0}.{1}", this.MajorVersion, this.MinorVersion);
        /// <summary>
        /// Returns the fixed text "Open" for every instance and does not look at
        /// DesignVersionStatusId.
        /// </summary>
        public string DesignVersionStatusName => "Open";
        public string CreationReason => GetProperty(_creationReasonProperty);
        public short DesignVersionStatusId => GetProperty(_designVersionStatusIdProperty);
        public DateTime CreatedAt => GetProperty(_createdAtProperty);
        public string CreatedBy => GetProperty(_createdByProperty);
        public DateTime UpdatedAt => GetProperty(_updatedAtProperty);
        public string UpdatedBy => GetProperty(_updatedByProperty);
        #endregion

        #region Constructor

        /// <summary>
        /// Private, so instances come only from the data portal, which then runs the fetch-child
        /// handler on them.
        /// </summary>
        private DesignVersionInfo()
        { /* Require use of factory methods */ }

        #endregion

        #region Data Access

        /// <summary>
        /// Called by DataPortal.FetchChildAsync with the DTO that DesignVersionList passes for each
        /// row.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChild(DesignVersionDTO data)
        {
            await LoadObjectAsync(data);
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// LoadProperty fills values without running rules or authorization checks, and a null data
        /// argument throws on the first field access. The returned task is already complete, so the
        /// caller's await finishes at once.
        /// </summary>
        private Task LoadObjectAsync(DesignVersionDTO data)
        {
            // Read properties
            LoadProperty(_designVersionIdProperty, data.DesignVersionId);
            LoadProperty(_designIdProperty, data.DesignId);
            LoadProperty(_majorVersionProperty, data.MajorVersion);
            LoadProperty(_minorVersionProperty, data.MinorVersion);
            LoadProperty(_creationReasonProperty, data.CreationReason);
            LoadProperty(_designVersionStatusIdProperty, data.DesignVersionStatusId);
            LoadProperty(_createdAtProperty, data.CreatedAt);
            LoadProperty(_createdByProperty, data.CreatedBy);
            LoadProperty(_updatedAtProperty, data.UpdatedAt);
            LoadProperty(_updatedByProperty, data.UpdatedBy);

            return Task.CompletedTask;
        }

        #endregion
    }
}
