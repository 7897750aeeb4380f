using CalneDor.Core.Systems.DataAccess;
using System;
using Csla;

namespace CalneDor.Core.Systems
{
    /// <summary>
    /// System info entity read only business class that extends CSLA ReadOnlyBase
    /// </summary>
    /// View Model
    [Serializable]
    public partial class SystemInfo : ReadOnlyBase<SystemInfo>
    {
        #region Constructors

        /// <summary>
        /// Initializes an instance of the class through the data portal only
        /// </summary>
        private SystemInfo()
        {
        }

        #endregion

        #region Factory methods

        #endregion

        #region CSLA methods

        /// <summary>
        /// CSLA based method to fetch system read only child object
        /// </summary>
        /// <param name="data">DTO object</param>
        /// <returns>Task</returns>
        /// CSLA method to fetch child
        [FetchChild]
        private async System.Threading.Tasks.Task DataPortal_FetchChild(SystemDTO data)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// CSLA based async load object
        /// </summary>
        /// <param name="data">DTO object</param>
        /// Load data to object
        private System.Threading.Tasks.Task LoadObjectAsync(SystemDTO data)
        {
            LoadProperty(_systemIdProperty, data.SystemId);
            LoadProperty(_systemNameProperty, data.SystemName);
            LoadProperty(_createdAtProperty, data.CreatedAt);
            LoadProperty(_createdByProperty, data.CreatedBy);
            LoadProperty(_updatedAtProperty, data.UpdatedAt);
            LoadProperty(_updatedByProperty, data.UpdatedBy);

            return System.Threading.Tasks.Task.CompletedTask;
        }

        #endregion
    }
}
