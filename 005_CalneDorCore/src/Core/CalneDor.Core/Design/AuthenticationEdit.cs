/*
 * Edits the single authentication declaration held for a design version: free text plus created
 * and updated stamps. A fetch asks IDeclarationRepository for the first declaration of type
 * Authentication for the version. If the returned DTO reports IsNew, the object is marked new, so
 * saving runs DataPortal_Insert rather than DataPortal_Update. Both save paths build a
 * DeclarationDTO with LoadDTO and pass it to the repository inside a read-committed transaction
 * scope. Only the id and timestamps are copied back from the DTO the repository returns. Every
 * data-portal action requires the "Users" role.
 */
using System;
using System.ComponentModel;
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
    public class AuthenticationEdit : BusinessBase<AuthenticationEdit>
    {
        #region Properties

        /// <summary>
        /// Holds the fetched value, or zero on a created object; after an insert it takes the id
        /// from the repository's returned DTO, and LoadDTO sends it on every save.
        /// </summary>
        private static readonly PropertyInfo<int> _declarationIdProperty = RegisterProperty<int>(nameof(DeclarationId));
        /// <summary>
        /// Gets the Id value
        /// </summary>
        public int DeclarationId => GetProperty(_declarationIdProperty);

        /// <summary>
        /// Set only from fetched data and read-only afterwards; LoadDTO sends it, so it is the
        /// version the declaration is written under.
        /// </summary>
        private static readonly PropertyInfo<int> _designVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
        /// <summary>
        /// Gets the Id value
        /// </summary>
        public int DesignVersionId => GetProperty(_designVersionIdProperty);

        /// <summary>
        /// The field a user edits, stored as DeclarationText; a null or empty value breaks the
        /// Required rule, so a new declaration is invalid until text is entered.
        /// </summary>
        private static readonly PropertyInfo<string> _authenticationDetailsProperty = RegisterProperty<string>(nameof(AuthenticationDetails));
        /// <summary>
        /// Gets or sets the Authentication Details value
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        [CharacterSet("LatinFreeTextMultiLine")]
        public string AuthenticationDetails
        {
            get => GetProperty(_authenticationDetailsProperty);
            set => SetProperty(_authenticationDetailsProperty,value);
        }

        /// <summary>
        /// Set to local DateTime.Now on create, otherwise from fetched data and from the
        /// repository's result after each save; there is no public setter.
        /// </summary>
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        /// <summary>
        /// Gets the When value
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        public DateTime CreatedAt => GetProperty(_createdAtProperty);

        /// <summary>
        /// Filled with the current user's name on create or when a fetched DTO is new; for an
        /// existing record it keeps the stored value.
        /// </summary>
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
        /// <summary>
        /// Gets or sets the Who value
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        public string CreatedBy
        {
            get => GetProperty(_createdByProperty);
            set => SetProperty(_createdByProperty,value);
        }

        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        /// <summary>
        /// Gets the When value
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        public DateTime UpdatedAt => GetProperty(_updatedAtProperty);

        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
        /// <summary>
        /// Gets or sets the Who value
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        public string UpdatedBy
        {
            get => GetProperty(_updatedByProperty);
            set => SetProperty(_updatedByProperty,value);
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// Factory method. Loads a <see cref="AuthenticationEdit"/> object.
        /// </summary>
        /// <param name="designVersionId">The primary key of the AuthenticationEdit to fetch.</param>
        /// <returns>A reference to the fetched <see cref="AuthenticationEdit"/> object.</returns>
        public static async Task<AuthenticationEdit> GetAuthenticationEditAsync(int designVersionId)
        {
            // The returned object may be new or existing, depending on the repository's DTO, so
            // callers save it the same way in both cases.
            return await DataPortal.FetchAsync<AuthenticationEdit>(new Criteria(designVersionId));
        }
        #endregion

        #region Validation Rules

        /// <summary>
        /// Adds the validation rules
        /// </summary>
        protected override void AddBusinessRules()
        {
            // Only the base rules are added; in CSLA these turn the data-annotation attributes on
            // the properties, such as Required, into validation rules.
            base.AddBusinessRules();
        }
        #endregion

        #region Authorization Rules

        /// <summary>
        /// Adds the object authorization rules
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static new void AddObjectAuthorizationRules()
        {
            // CSLA calls this once for the type; together the four rules grant get, create, edit
            // and delete to the "Users" role and deny each of them to anyone outside it.
            BusinessRules.AddRule(typeof(AuthenticationEdit), new IsInRole(AuthorizationActions.GetObject, "Users"));
            BusinessRules.AddRule(typeof(AuthenticationEdit), new IsInRole(AuthorizationActions.CreateObject, "Users"));
            BusinessRules.AddRule(typeof(AuthenticationEdit), new IsInRole(AuthorizationActions.EditObject, "Users"));
            BusinessRules.AddRule(typeof(AuthenticationEdit), new IsInRole(AuthorizationActions.DeleteObject, "Users"));
        }
        #endregion

        #region Data Access

        #region Criteria

        /// <summary>
        /// Carries the design version id through the data portal to DataPortal_Fetch; it is
        /// serializable so it can cross a remote portal.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            private static readonly PropertyInfo<int> _designVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
            public int DesignVersionId
            {
                get => ReadProperty(_designVersionIdProperty);
                private set => LoadProperty(_designVersionIdProperty, value);
            }

            public Criteria(int designVersionId)
            {
                DesignVersionId = designVersionId;
            }
        }
        #endregion

        /// <summary>
        /// Private so instances come only through the data portal.
        /// </summary>
        private AuthenticationEdit() { /* Require use of factory method */ }

        /// <summary>
        /// Create a new <see cref="AuthenticationEdit"/> object.
        /// </summary>
        /// <param name="repository">The injected <see cref="IDeclarationRepository"/> instance.</param>
        [Create]
        [RunLocal]
        private Task DataPortal_Create([Inject] IDeclarationRepository repository)
        {
            if (repository is null) throw new ArgumentNullException(nameof(repository));

            using (BypassPropertyChecks)
            {
                // With no signed-in user, the null-conditional chain yields null, which breaks the
                // Required rule on both user names when the rules run below.
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                // Both timestamps use local time; after a save they are replaced by the values the
                // repository returns.
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
            }

            // Rules run once, after all values are in place, so broken rules such as the empty
            // text show on the new object at once.
            base.BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Load a <see cref="AuthenticationEdit"/> object, based on the given criteria.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <param name="repository">The injected <see cref="IDeclarationRepository"/> instance.</param>
        [Fetch]
        private async Task DataPortal_Fetch(Criteria criteria, [Inject] IDeclarationRepository repository)
        {
            if (repository is null) throw new ArgumentNullException(nameof(repository));

            // Only the first declaration of the Authentication type is used; the same repository
            // method serves AuthorisationEdit with a different type.
            var data = await repository.FetchFirstAsync(criteria.DesignVersionId, DeclarationTypes.Authentication);

            await LoadObjectAsync(data);
        }

        private Task LoadObjectAsync(DeclarationDTO data)
        {
            using (BypassPropertyChecks)
            {
                // All stored values are copied first; for a new DTO the two user names are then
                // overwritten.
                LoadProperty(_declarationIdProperty, data.DeclarationId);
                LoadProperty(_designVersionIdProperty, data.DesignVersionId);
                LoadProperty(_authenticationDetailsProperty, data.DeclarationText);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);

                // A DTO flagged IsNew is treated as not yet stored. The current user becomes
                // creator and updater, and MarkNew makes the next save call DataPortal_Insert.
                if (data.IsNew)
                {
                    LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                    LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                    MarkNew();
                }
            }

            // LoadProperty does not run rules, so they are checked here to make validity match the
            // loaded text.
            base.BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Inserts a new <see cref="AuthenticationEdit"/> object in the database.
        /// </summary>
        /// <param name="repository">The injected <see cref="IDeclarationRepository"/> instance.</param>
        [Insert]
        [Transactional(Csla.TransactionalTypes.TransactionScope, Csla.TransactionIsolationLevel.ReadCommitted, System.Transactions.TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_Insert([Inject] IDeclarationRepository repository)
        {
            if (repository is null) throw new ArgumentNullException(nameof(repository));

            // Built from the current values, with the declaration type fixed to Authentication.
            var data = LoadDTO();
            // Runs inside the TransactionScope from the Transactional attribute; async flow is
            // enabled so the scope survives the await.
            data = await repository.InsertAsync(data);

            // Only the id and timestamps are taken from the result; the text and user names stay
            // as sent.
            LoadObjectChanges(data);
            // Lets the field manager save any child objects it holds, after this object's own row
            // is written.
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Updates in the database all changes made to the <see cref="AuthenticationEdit"/> object.
        /// </summary>
        /// <param name="repository">The injected <see cref="IDeclarationRepository"/> instance.</param>
        [Update]
        [Transactional(Csla.TransactionalTypes.TransactionScope, Csla.TransactionIsolationLevel.ReadCommitted, System.Transactions.TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_Update([Inject] IDeclarationRepository repository)
        {
            if (repository is null) throw new ArgumentNullException(nameof(repository));

            // A clean object skips the repository call, but child objects are still passed to
            // UpdateChildren below.
            if (IsSelfDirty)
            {
                var data = LoadDTO();
                data = await repository.UpdateAsync(data);
                LoadObjectChanges(data);
            }

            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Reads every field with ReadProperty, which skips property authorization, and fixes the
        /// declaration type so the text is always stored as an Authentication declaration.
        /// </summary>
        private DeclarationDTO LoadDTO()
        {
            return new DeclarationDTO
            {
                DeclarationId = ReadProperty(_declarationIdProperty),
                DesignVersionId = ReadProperty(_designVersionIdProperty),
                DeclarationType = DeclarationTypes.Authentication,
                DeclarationText = ReadProperty(_authenticationDetailsProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty)
            };
        }

        /// <summary>
        /// Copies back the values the repository can assign, using LoadProperty so that neither
        /// rules nor dirty tracking react to them.
        /// </summary>
        private void LoadObjectChanges(DeclarationDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_declarationIdProperty, data.DeclarationId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }
        #endregion
    }
}
