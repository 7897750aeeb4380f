/*
 * Read-only snapshot of one coding standard row. Only the data portal builds it, as a child, from
 * a CodingStandardDTO handed in by the owning list, here CodingStandardList. The private fetch
 * method copies all six DTO fields into registered properties, and the public getters expose them
 * with no setters.
 */
using Csla;
using CalneDor.Core.Languages.DataAccess;
using System;
using System.Threading.Tasks;

namespace CalneDor.Core.Languages
{
    [Serializable]
    public class CodingStandardInfo : ReadOnlyBase<CodingStandardInfo>
    {
        //Properties
        #region Property Declartion
        private static readonly PropertyInfo<int> _codingStandardIdProperty = RegisterProperty<int>(nameof(CodingStandardId));
        public int CodingStandardId { get { return GetProperty(_codingStandardIdProperty); } }
        private static readonly PropertyInfo<string> _codingStandardNameProperty = RegisterProperty<string>(nameof(CodingStandardName));
        public string CodingStandardName { get { return GetProperty(_codingStandardNameProperty); } }
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        public DateTime CreatedAt { get { return GetProperty(_createdAtProperty); } }
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
        public string CreatedBy { get { return GetProperty(_createdByProperty); } }
        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        public DateTime UpdatedAt { get { return GetProperty(_updatedAtProperty); } }
        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
        public string UpdatedBy { get { return GetProperty(_updatedByProperty); } }
        #endregion

        #region Constructors

        private CodingStandardInfo()
        { }
        #endregion

        #region Data Access
        /// <summary>
        /// Receives the DTO directly, so no repository call is made per item; the parent list
        /// performs the single query.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(CodingStandardDTO data)
        {
            await LoadObjectAsync(data);
        }
        /// <summary>
        /// Loading is synchronous, and the method returns a completed task to fit the async
        /// data-portal signature; a null DTO throws on the first field read.
        /// </summary>
        private Task LoadObjectAsync(CodingStandardDTO data)
        {
            LoadProperty(_codingStandardIdProperty, data.CodingStandardId);
            LoadProperty(_codingStandardNameProperty, data.CodingStandardName);
            LoadProperty(_createdAtProperty, data.CreatedAt);
            LoadProperty(_createdByProperty, data.CreatedBy);
            LoadProperty(_updatedAtProperty, data.UpdatedAt);
            LoadProperty(_updatedByProperty, data.UpdatedBy);
            return Task.CompletedTask;
        }
        #endregion
    }
}
