using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.BaseUtils;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Validation.Core;

namespace CalneDor.Core.Design
{
    [Serializable]
    public class SecurityCategorisationEdit : BusinessBase<SecurityCategorisationEdit>
    {
        private static readonly PropertyInfo<int> DeclarationIdProperty = RegisterProperty<int>(nameof(DeclarationId));
        public int DeclarationId
        {
            get => GetProperty(DeclarationIdProperty);
        }

        private static readonly PropertyInfo<int> DesignVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
        public int DesignVersionId
        {
            get => GetProperty(DesignVersionIdProperty);
        }

        #region SecurityCategorisationDetails

        private static readonly PropertyInfo<string> SecurityCategorisationDetailsProperty = RegisterProperty<string>(nameof(SecurityCategorisationDetails));
        [Required]
        [CharacterSet(CharacterSetTypes.LatinFreeTextMultiLine)]
        public string SecurityCategorisationDetails
        {
            get => GetProperty(SecurityCategorisationDetailsProperty);
            set => SetProperty(SecurityCategorisationDetailsProperty, value);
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
        #region Factory Methods

        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            public Criteria(int designVersionId)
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

        private SecurityCategorisationEdit()
        {
            // Prevent direct creation
        }

        /// <summary>
        /// Gets an object where the user can enter details about the SecurityCategorisation
        /// </summary>
        /// <remarks>
        /// This is a editable object that can be altered and saved back to the database
        /// </remarks>
        /// <param name="designVersionId">The design version id to fetch</param>
        public static async Task<SecurityCategorisationEdit> GetSecurityCategorisationEditAsync(int designVersionId)
        {
            return await DataPortal.FetchAsync<SecurityCategorisationEdit>(new Criteria(designVersionId));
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
            BusinessRules.AddRule(typeof(SecurityCategorisationEdit), new IsInRole(AuthorizationActions.CreateObject, "Users"));
            BusinessRules.AddRule(typeof(SecurityCategorisationEdit), new IsInRole(AuthorizationActions.EditObject, "Users"));
            BusinessRules.AddRule(typeof(SecurityCategorisationEdit), new IsInRole(AuthorizationActions.DeleteObject, "Users"));
            BusinessRules.AddRule(typeof(SecurityCategorisationEdit), new IsInRole(AuthorizationActions.GetObject, "Users"));
        }
        #endregion

        #region Data Access

        [Create]
        [RunLocal]
        private Task DataPortal_Create([Inject] IDeclarationRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            using (BypassPropertyChecks)
            {
                LoadProperty(CreatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(UpdatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(CreatedAtProperty, DateTime.Now);
                LoadProperty(UpdatedAtProperty, DateTime.Now);
            }

            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }
        [Fetch]
        private async Task DataPortal_Fetch(Criteria criteria, [Inject] IDeclarationRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var data = await repository.FetchFirstAsync(criteria.DesignVersionId, DeclarationTypes.SecurityCategorisation);
            await LoadObjectAsync(data);
        }

        private Task LoadObjectAsync(DeclarationDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(DeclarationIdProperty, data.DeclarationId);
                LoadProperty(DesignVersionIdProperty, data.DesignVersionId);
                LoadProperty(SecurityCategorisationDetailsProperty, data.DeclarationText);
                LoadProperty(CreatedAtProperty, data.CreatedAt);
                LoadProperty(CreatedByProperty, data.CreatedBy);
                LoadProperty(UpdatedAtProperty, data.UpdatedAt);
                LoadProperty(UpdatedByProperty, data.UpdatedBy);

                if (data.IsNew)
                {
                    LoadProperty(CreatedByProperty, ApplicationContext.User?.Identity?.Name);
                    LoadProperty(UpdatedByProperty, ApplicationContext.User?.Identity?.Name);
                    this.MarkNew();
                }
            }
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        [Insert]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, System.Transactions.TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_Insert([Inject] IDeclarationRepository repository)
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
        private async Task DataPortal_Update([Inject] IDeclarationRepository repository)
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

        private DeclarationDTO LoadDTO()
        {
            return new DeclarationDTO() {
                DeclarationId = ReadProperty(DeclarationIdProperty),
                DesignVersionId = ReadProperty(DesignVersionIdProperty),
                DeclarationType = DeclarationTypes.SecurityCategorisation,
                DeclarationText = ReadProperty(SecurityCategorisationDetailsProperty),
                CreatedAt = ReadProperty(CreatedAtProperty),
                CreatedBy = ReadProperty(CreatedByProperty),
                UpdatedAt = ReadProperty(UpdatedAtProperty),
                UpdatedBy = ReadProperty(UpdatedByProperty),
            };
        }

        private void LoadObjectChanges(DeclarationDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(DeclarationIdProperty, data.DeclarationId);
                LoadProperty(CreatedAtProperty, data.CreatedAt);
                LoadProperty(UpdatedAtProperty, data.UpdatedAt);
            }
        }
        #endregion
    }
}
