using CalneDor.Core.Systems.DataAccess;
using System;
using Csla;
using Csla.Rules;
using System.Transactions;

namespace CalneDor.Core.Systems
{
    /// <summary>
    /// System edit entity business class that extends CSLA BusinessBase
    /// </summary>
    /// View Model
    [Serializable]
    public partial class SystemEdit : BusinessBase<SystemEdit>
    {
        #region Constructors

        /// <summary>
        /// Initializes an instance of the class through the data portal only
        /// </summary>
        private SystemEdit()
        {
        }

        #endregion

        #region Factory methods

        /// <summary>
        /// System edit entity async factory method
        /// </summary>
        /// <returns>Task<SystemEdit></returns>
        /// Factory method
        public static async System.Threading.Tasks.Task<SystemEdit> NewSystemEditAsync()
        {
            return await DataPortal.CreateAsync<SystemEdit>();
        }

        /// <summary>
        /// Get system edit entity async factory method
        /// </summary>
        /// <param name="systemId">System identifier</param>
        /// <returns>Task<SystemEdit></returns>
        /// Factory method to fetch system edit object
        public static async System.Threading.Tasks.Task<SystemEdit> GetSystemEditAsync(int systemId)
        {
            return await DataPortal.FetchAsync<SystemEdit>(new Criteria(systemId));
        }

        /// <summary>
        /// Delete system edit entity async factory method
        /// </summary>
        /// <param name="systemId">System identifier</param>
        /// <returns>Task</returns>
        /// Factory method to delete system edit object
        public static async System.Threading.Tasks.Task DeleteSystemEditAsync(int systemId)
        {
            await DataPortal.DeleteAsync<SystemEdit>(new Criteria(systemId));
        }

        #endregion

        #region CSLA methods

        /// <summary>
        /// CSLA based method to add business rules
        /// </summary>
        /// System edit entity method
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }

        /// <summary>
        /// CSLA based method to add object authorization rules
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(SystemEdit), new CommonRules.IsInRole(AuthorizationActions.GetObject, new string[] { "Users" }));
            BusinessRules.AddRule(typeof(SystemEdit), new CommonRules.IsInRole(AuthorizationActions.CreateObject, new string[] { "Users" }));
            BusinessRules.AddRule(typeof(SystemEdit), new CommonRules.IsInRole(AuthorizationActions.EditObject, new string[] { "Users" }));
            BusinessRules.AddRule(typeof(SystemEdit), new CommonRules.IsInRole(AuthorizationActions.DeleteObject, new string[] { "Users" }));
        }

        /// <summary>
        /// CSLA based method to create system async object
        /// </summary>
        /// <param name="repository">System repository</param>
        /// <returns>Task</returns>
        /// Constructor
        [Create]
        [RunLocal]
        private System.Threading.Tasks.Task DataPortal_Create([Inject] ISystemRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));

            using (BypassPropertyChecks)
            {
                LoadProperty(_createdByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
            }

            BusinessRules.CheckRules();
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// CSLA based method to fetch system async object
        /// </summary>
        /// <param name="criteria">Criteria to fetch</param>
        /// <param name="repository">System repository</param>
        /// <returns>Task</returns>
        /// CSLA method to fetch
        [Fetch]
        private async System.Threading.Tasks.Task DataPortal_Fetch(Criteria criteria, [Inject] ISystemRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));

            var data = await repository.FetchAsync(criteria.SystemId);
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// CSLA based async load object
        /// </summary>
        /// <param name="data">DTO object</param>
        /// Load data to object
        private System.Threading.Tasks.Task LoadObjectAsync(SystemDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_systemIdProperty, data.SystemId);
                LoadProperty(_systemNameProperty, data.SystemName);
                LoadProperty(_codingStandardIdProperty, data.CodingStandardId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);
            }

            BusinessRules.CheckRules();
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// CSLA based insert async object
        /// </summary>
        /// <param name="repository">System repository</param>
        /// <returns>Task</returns>
        /// CSLA method to insert
        [Insert]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async System.Threading.Tasks.Task DataPortal_Insert([Inject] ISystemRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));

            var data = LoadDTO();
            data = await repository.InsertAsync(data);
            LoadObjectChanges(data);
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// CSLA based update async object
        /// </summary>
        /// <param name="repository">System repository</param>
        /// <returns>Task</returns>
        /// CSLA method to update
        [Update]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async System.Threading.Tasks.Task DataPortal_Update([Inject] ISystemRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));

            if (IsSelfDirty)
            {
                var data = LoadDTO();
                data = await repository.UpdateAsync(data);
                LoadObjectChanges(data);
            }

            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// CSLA based method to load DTO object
        /// </summary>
        /// <returns>DTO object</returns>
        /// CSLA method to load database object
         private SystemDTO LoadDTO()
         {
         return new SystemDTO {SystemId = ReadProperty(_systemIdProperty), SystemName = ReadProperty(_systemNameProperty), CodingStandardId = ReadProperty(_codingStandardIdProperty), CreatedAt = ReadProperty(_createdAtProperty), CreatedBy = ReadProperty(_createdByProperty), UpdatedAt = ReadProperty(_updatedAtProperty), UpdatedBy = ReadProperty(_updatedByProperty) };
         }

        /// <summary>
        /// CSLA based method to load DTO object
        /// </summary>
        /// <param name="data">DTO object</param>
        /// CSLA method to load database object
         private void LoadObjectChanges(SystemDTO data)
         {
        using (BypassPropertyChecks)
        {
        LoadProperty(_systemIdProperty, data.SystemId);
        LoadProperty(_createdAtProperty, data.CreatedAt);
        LoadProperty(_updatedAtProperty, data.UpdatedAt);
        }
        }

        /// <summary>
        /// CSLA based delete async object
        /// </summary>
        /// <param name="repository">System repository</param>
        /// <returns>Task</returns>
        /// CSLA method to delete
        [Delete]
        private async System.Threading.Tasks.Task DataPortal_Delete(Criteria criteria, [Inject] ISystemRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));

            await repository.DeleteAsync(criteria.SystemId);
        }

        #endregion
    }
}
