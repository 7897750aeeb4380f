using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Validation.Core;

namespace CalneDor.Core.Design
{
    [Serializable]
    public class SupportingReferenceEdit : BusinessBase<SupportingReferenceEdit>
    {
        #region Properties

        private static readonly PropertyInfo<int> SupportingReferenceIdProperty = RegisterProperty<int>(nameof(SupportingReferenceId));
        /// <summary>
        /// Gets the SupportingReferenceId for this object
        /// </summary>
        /// <value>The SupportingReferenceId for this object</value>
        public int SupportingReferenceId
        {
            get => GetProperty(SupportingReferenceIdProperty);
        }

        private static readonly PropertyInfo<int> DesignVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
        public int DesignVersionId
        {
            get => GetProperty(DesignVersionIdProperty);
            set => SetProperty(DesignVersionIdProperty, value);
        }

        #region SupportingReferenceDescription

        private static readonly PropertyInfo<string> SupportingReferenceDescriptionProperty = RegisterProperty<string>(nameof(SupportingReferenceDescription));
        [Required]
        [MaxLength(200)]
        [CharacterSet(CharacterSetTypes.LatinFreeText)]
        public string SupportingReferenceDescription
        {
            get => GetProperty(SupportingReferenceDescriptionProperty);
            set => SetProperty(SupportingReferenceDescriptionProperty, value);
        }
        #endregion

        #region SupportingReferenceLink

        private static readonly PropertyInfo<string> SupportingReferenceLinkProperty = RegisterProperty<string>(nameof(SupportingReferenceLink));
        [Required]
        [MaxLength(1000)]
        [CharacterSet(CharacterSetTypes.LatinFreeTextMultiLine)]
        public string SupportingReferenceLink
        {
            get => GetProperty(SupportingReferenceLinkProperty);
            set => SetProperty(SupportingReferenceLinkProperty, value);
        }
        #endregion
        #region CreatedAt

        private static readonly PropertyInfo<DateTime> CreatedAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        [Required]
        public DateTime CreatedAt
        {
            get => GetProperty(CreatedAtProperty);
        }
        #endregion

        #region CreatedBy

        private static readonly PropertyInfo<string> CreatedByProperty = RegisterProperty<string>(nameof(CreatedBy));
        [Required]
        public string CreatedBy
        {
            get => GetProperty(CreatedByProperty);
            set => SetProperty(CreatedByProperty, value);
        }
        #endregion

        #region UpdatedAt

        private static readonly PropertyInfo<DateTime> UpdatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        [Required]
        public DateTime UpdatedAt
        {
            get => GetProperty(UpdatedAtProperty);
        }
        #endregion

        #region UpdatedBy

        private static readonly PropertyInfo<string> UpdatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
        [Required]
        public string UpdatedBy
        {
            get => GetProperty(UpdatedByProperty);
            set => SetProperty(UpdatedByProperty, value);
        }
        #endregion
        #endregion

        #region Factory Methods

        [Serializable]
        private class CreateCriteria : CriteriaBase<CreateCriteria>
        {
            public CreateCriteria(int designVersionId)
            {
                DesignVersionId = designVersionId;
            }

            public int DesignVersionId
            {
                get => ReadProperty(_designVersionIdProperty);
                private set => LoadProperty(_designVersionIdProperty, value);
            }

            private static readonly PropertyInfo<int> _designVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
        }

        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            public Criteria(int supportingReferenceId)
            {
                SupportingReferenceId = supportingReferenceId;
            }

            public int SupportingReferenceId
            {
                get => ReadProperty(_supportingReferenceIdProperty);
                private set => LoadProperty(_supportingReferenceIdProperty, value);
            }

            private static readonly PropertyInfo<int> _supportingReferenceIdProperty = RegisterProperty<int>(nameof(SupportingReferenceId));
        }

        private SupportingReferenceEdit()
        {
            // Prevent direct creation
        }

        /// <summary>
        /// Create a new SupportingReferenceEdit object.
        /// </summary>
        /// <param name="designVersionId">The design version id of the new item</param>
        public static async Task<SupportingReferenceEdit> NewSupportingReferenceEditAsync(int designVersionId)
        {
            return await DataPortal.CreateAsync<SupportingReferenceEdit>(new CreateCriteria(designVersionId));
        }
        /// <summary>
        /// Gets an object where the user can enter details about the SupportingReference
        /// </summary>
        /// <remarks>
        /// This is a editable object that can be altered and saved back to the database
        /// </remarks>
        /// <param name="supportingReferenceId">The id of the Supporting Reference to get</param>
        public static async Task<SupportingReferenceEdit> GetSupportingReferenceEditAsync(int supportingReferenceId)
        {
            return await DataPortal.FetchAsync<SupportingReferenceEdit>(new Criteria(supportingReferenceId));
        }

        /// <summary>
        /// Deletes an item and its children
        /// </summary>
        /// <param name="supportingReferenceId">The id of the Supporting Reference to use to delete</param>
        public static async System.Threading.Tasks.Task DeleteSupportingReferenceEditAsync(int supportingReferenceId)
        {
            await DataPortal.DeleteAsync<SupportingReferenceEdit>(new Criteria(supportingReferenceId));
        }
        #endregion

        #region Business Rules

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }
        #endregion

        #region Authorisation Rules

        /// <summary>
        /// Adds the object authorization rules.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(SupportingReferenceEdit), new IsInRole(AuthorizationActions.CreateObject, "Users"));
            BusinessRules.AddRule(typeof(SupportingReferenceEdit), new IsInRole(AuthorizationActions.EditObject, "Users"));
            BusinessRules.AddRule(typeof(SupportingReferenceEdit), new IsInRole(AuthorizationActions.DeleteObject, "Users"));
            BusinessRules.AddRule(typeof(SupportingReferenceEdit), new IsInRole(AuthorizationActions.GetObject, "Users"));
        }
        #endregion

        #region Data Access

        [Create]
        [RunLocal]
        private Task DataPortal_Create(CreateCriteria criteria, [Inject] ISupportingReferenceRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            using (BypassPropertyChecks)
            {
                LoadProperty(CreatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(UpdatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(CreatedAtProperty, DateTime.Now);
                LoadProperty(UpdatedAtProperty, DateTime.Now);
                LoadProperty(DesignVersionIdProperty, criteria.DesignVersionId);
            }

            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }
        [Fetch]
        private async Task DataPortal_Fetch(Criteria criteria, [Inject] ISupportingReferenceRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var data = await repository.FetchAsync(criteria.SupportingReferenceId);
            await LoadObjectAsync(data);
        }

        private Task LoadObjectAsync(SupportingReferenceDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(SupportingReferenceIdProperty, data.SupportingReferenceId);
                LoadProperty(DesignVersionIdProperty, data.DesignVersionId);
                LoadProperty(SupportingReferenceDescriptionProperty, data.SupportingReferenceDescription);
                LoadProperty(SupportingReferenceLinkProperty, data.SupportingReferenceLink);
                LoadProperty(CreatedAtProperty, data.CreatedAt);
                LoadProperty(CreatedByProperty, data.CreatedBy);
                LoadProperty(UpdatedAtProperty, data.UpdatedAt);
                LoadProperty(UpdatedByProperty, data.UpdatedBy);
            }
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        [Insert]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, System.Transactions.TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_Insert([Inject] ISupportingReferenceRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var data = LoadDTO();
            data = await repository.InsertAsync(data);
            LoadObjectChanges(data);
            FieldManager.UpdateChildren(this);
        }

        [Update]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, System.Transactions.TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_Update([Inject] ISupportingReferenceRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
            if (IsSelfDirty)
            {
                var data = LoadDTO();
                data = await repository.UpdateAsync(data);
                LoadObjectChanges(data);
            }
            FieldManager.UpdateChildren(this);
        }

        private SupportingReferenceDTO LoadDTO()
        {
            return new SupportingReferenceDTO() {
                SupportingReferenceId = ReadProperty(SupportingReferenceIdProperty),
                DesignVersionId = ReadProperty(DesignVersionIdProperty),
                SupportingReferenceDescription = ReadProperty(SupportingReferenceDescriptionProperty),
                SupportingReferenceLink = ReadProperty(SupportingReferenceLinkProperty),
                CreatedAt = ReadProperty(CreatedAtProperty),
                CreatedBy = ReadProperty(CreatedByProperty),
                UpdatedAt = ReadProperty(UpdatedAtProperty),
                UpdatedBy = ReadProperty(UpdatedByProperty),
            };
        }

        private void LoadObjectChanges(SupportingReferenceDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(SupportingReferenceIdProperty, data.SupportingReferenceId);
                LoadProperty(CreatedAtProperty, data.CreatedAt);
                LoadProperty(UpdatedAtProperty, data.UpdatedAt);
            }
        }
        #endregion

        #region DataPortal hooks

        [Delete]
        private async Task DataPortal_Delete(Criteria criteria, [Inject] ISupportingReferenceRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            await repository.DeleteAsync(criteria.SupportingReferenceId);
        }
        #endregion
    }
}
