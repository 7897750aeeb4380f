using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Threading.Tasks;
using System.Transactions;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Templating.DataAccess;
using CalneDor.Core.Templating.Rules;
using CalneDor.Validation.Core;

namespace CalneDor.Core.Templating
{
    [Serializable]
    public class CodeGenTemplateSourceEdit : BusinessBase<CodeGenTemplateSourceEdit>
    {
        #region Business Properties

        /// <summary>
        /// Maintains metadata about <see cref="CodeGenTemplateSourceId" /> property.
        /// </summary>
        private static readonly PropertyInfo<int> _codeGenTemplateSourceIdProperty = RegisterProperty<int>(p => p.CodeGenTemplateSourceId);

        /// <summary>
        /// Gets the Code Gen. Template Source ID.
        /// </summary>
        /// <value>The Code Gen. Template Source ID.</value>
        public int CodeGenTemplateSourceId => GetProperty(_codeGenTemplateSourceIdProperty);

        /// <summary>
        /// Maintains metadata about <see cref="CodeGenTemplateSourceType" /> property.
        /// </summary>
        private static readonly PropertyInfo<CodeGenTemplateSourceTypes> _codeGenTemplateSourceTypeProperty =
            RegisterProperty<CodeGenTemplateSourceTypes>(p => p.CodeGenTemplateSourceType);

        /// <summary>
        /// Gets or sets the code gen template source type.
        /// </summary>
        /// <value>The code gen template source type.</value>
        public CodeGenTemplateSourceTypes CodeGenTemplateSourceType
        {
            get { return GetProperty(_codeGenTemplateSourceTypeProperty); }
            set { SetProperty(_codeGenTemplateSourceTypeProperty, value); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="CodeGenTemplateSourceCode" /> property.
        /// </summary>
        private static readonly PropertyInfo<string> _codeGenTemplateSourceCodeProperty =
            RegisterProperty<string>(p => p.CodeGenTemplateSourceCode);

        /// <summary>
        /// Gets or sets the Source Code.
        /// </summary>
        /// <value>The Source Code.</value>
        [Required]
        [MaxLength(150)]
        [CharacterSet("LatinFreeText")]
        public string CodeGenTemplateSourceCode
        {
            get { return GetProperty(_codeGenTemplateSourceCodeProperty); }
            set { SetProperty(_codeGenTemplateSourceCodeProperty, value); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="SourceName" /> property.
        /// </summary>
        private static readonly PropertyInfo<string> _sourceNameProperty =
            RegisterProperty<string>(p => p.SourceName);

        /// <summary>
        /// Gets or sets the Source Name.
        /// </summary>
        /// <value>The Source Name.</value>
        [Required]
        [MaxLength(1000)]
        [CharacterSet("LatinFreeText")]
        public string SourceName
        {
            get { return GetProperty(_sourceNameProperty); }
            set { SetProperty(_sourceNameProperty, value); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="SourcePath" /> property.
        /// </summary>
        private static readonly PropertyInfo<string> _sourcePathProperty =
            RegisterProperty<string>(p => p.SourcePath);

        /// <summary>
        /// Gets the path of the code generation template. This does not include the filename.
        /// </summary>
        /// <value>The path of the code generation template.</value>
        private string SourcePath
        {
            get => GetProperty(_sourcePathProperty);
            set => SetProperty(_sourcePathProperty, value);
        }

        /// <summary>
        /// Maintains metadata about <see cref="SourceSubPath" /> property.
        /// </summary>
        private static readonly PropertyInfo<string> _sourceSubPathProperty =
            RegisterProperty<string>(p => p.SourceSubPath);

        /// <summary>
        /// Gets the additional path of the code generation template. This does not include the filename.
        /// </summary>
        /// <value>The additional path of the code generation template.</value>
        private string SourceSubPath
        {
            get => GetProperty(_sourceSubPathProperty);
            set => SetProperty(_sourceSubPathProperty, value);
        }

        /// <summary>
        /// Maintains metadata about <see cref="SourcePathAndFileName" /> property.
        /// </summary>
        private static readonly PropertyInfo<string> _sourcePathAndFileNameProperty =
            RegisterProperty<string>(p => p.SourcePathAndFileName);

        /// <summary>
        /// Gets or sets the full path and file name for the template source.
        /// </summary>
        /// <value>The path and file name for the template source.</value>
        [Required]
        [MaxLength(1000)]
        [CharacterSet("FullFilePath")]
        public string SourcePathAndFileName
        {
            get => GetProperty(_sourcePathAndFileNameProperty);
            set => SetProperty(_sourcePathAndFileNameProperty, value);
        }

        /// <summary>
        /// Maintains metadata about <see cref="SourceLastModifiedAt" /> property.
        /// </summary>
        private static readonly PropertyInfo<DateTime> _sourceLastModifiedAtProperty =
            RegisterProperty<DateTime>(p => p.SourceLastModifiedAt);

        /// <summary>
        /// Gets or sets the last modified date for the file that contains this code generation template.
        /// </summary>
        /// <value>The last modified date for the file that contains this code generation template.</value>
        [Required]
        public DateTime SourceLastModifiedAt
        {
            get { return GetProperty(_sourceLastModifiedAtProperty); }
            set { SetProperty(_sourceLastModifiedAtProperty, value); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="IsEnabled" /> property.
        /// </summary>
        private static readonly PropertyInfo<bool> _isEnabledProperty =
            RegisterProperty<bool>(p => p.IsEnabled);

        /// <summary>
        /// Gets or sets a value indicating whether this template is enabled for use.
        /// </summary>
        /// <value><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</value>
        public bool IsEnabled
        {
            get { return GetProperty(_isEnabledProperty); }
            set { SetProperty(_isEnabledProperty, value); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="CreatedAt" /> property.
        /// </summary>
        private static readonly PropertyInfo<DateTime> _createdAtProperty =
            RegisterProperty<DateTime>(p => p.CreatedAt);

        /// <summary>
        /// Gets the date and time at which this business object was created.
        /// </summary>
        /// <value>Created at.</value>
        [Required]
        public DateTime CreatedAt => GetProperty(_createdAtProperty);

        /// <summary>
        /// Maintains metadata about <see cref="CreatedBy" /> property.
        /// </summary>
        private static readonly PropertyInfo<string> _createdByProperty =
            RegisterProperty<string>(p => p.CreatedBy);

        /// <summary>
        /// Gets the name of the user that created this business object.
        /// </summary>
        /// <value>Created by.</value>
        [Required]
        public string CreatedBy
        {
            get { return GetProperty(_createdByProperty); }
            set { SetProperty(_createdByProperty, value); }
        }

        /// <summary>
        /// Maintains metadata about <see cref="UpdatedAt" /> property.
        /// </summary>
        private static readonly PropertyInfo<DateTime> _updatedAtProperty =
            RegisterProperty<DateTime>(p => p.UpdatedAt);

        /// <summary>
        /// Gets the date and time at which this business object was last updated.
        /// </summary>
        /// <value>Updated at.</value>
        [Required]
        public DateTime UpdatedAt => GetProperty(_updatedAtProperty);

        /// <summary>
        /// Maintains metadata about <see cref="UpdatedBy" /> property.
        /// </summary>
        private static readonly PropertyInfo<string> _updatedByProperty =
            RegisterProperty<string>(p => p.UpdatedBy);

        /// <summary>
        /// Gets the name of the user that updated this object last.
        /// </summary>
        /// <value>Last updated by.</value>
        [Required]
        public string UpdatedBy
        {
            get { return GetProperty(_updatedByProperty); }
            set { SetProperty(_updatedByProperty, value); }
        }
        #endregion Business Properties

        #region Editing business object factory

        /// <summary>
        /// Factory method for new <see cref="CodeGenTemplateSourceEdit"/> object.
        /// </summary>
        /// <returns>A reference to the created business object.</returns>
        public static async Task<CodeGenTemplateSourceEdit> NewCodeGenTemplateSourceEditAsync()
        {
            return await DataPortal.CreateAsync<CodeGenTemplateSourceEdit>();
        }

        /// <summary>
        /// Factory method for loading an existing <see cref="CodeGenTemplateSourceEdit"/> object, identified by its ID.
        /// </summary>
        /// <param name="codeGenTemplateSourceId">Code Gen. Template Source ID.</param>
        /// <returns>A reference to the retrieved business object.</returns>
        public static async Task<CodeGenTemplateSourceEdit> GetCodeGenTemplateSourceEditAsync(int codeGenTemplateSourceId)
        {
            return await DataPortal.FetchAsync<CodeGenTemplateSourceEdit>(new Criteria(codeGenTemplateSourceId));
        }

        /// <summary>
        /// Factory method for deleting an existing <see cref="CodeGenTemplateSourceEdit"/> object, identified by its ID.
        /// </summary>
        /// <param name="codeGenTemplateSourceId">Code Gen. Template Source ID.</param>
        /// <returns>The awaitable task.</returns>
        public static async Task DeleteCodeGenTemplateSourceEditAsync(int codeGenTemplateSourceId)
        {
            await DataPortal.DeleteAsync<CodeGenTemplateSourceEdit>(new Criteria(codeGenTemplateSourceId));
        }
        #endregion Editing business object factory

        #region Authorization
        #endregion Authorization

        #region Business logic

        /// <summary>
        /// Adds the business rules for the source path and file name of the template.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            BusinessRules.AddRule(new SplitPathAndFileNameRule(
                _sourcePathAndFileNameProperty,
                _sourcePathProperty,
                _sourceSubPathProperty));

            BusinessRules.AddRule(new PathAndFileNameExistsIfEnabledRule(
                _sourcePathAndFileNameProperty,
                _sourcePathProperty,
                _sourceSubPathProperty,
                _isEnabledProperty));
        }
        #endregion Business logic

        #region Criteria
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            #region Emplicit property definitions
            private static readonly PropertyInfo<int> _codeGenTemplateSourceIdProperty =
                RegisterProperty<int>(nameof(CodeGenTemplateSourceId));

            public int CodeGenTemplateSourceId
            {
                get { return ReadProperty(_codeGenTemplateSourceIdProperty); }
                private set { LoadProperty(_codeGenTemplateSourceIdProperty, value); }
            }
            #endregion


            public Criteria()
            {
            }

            public Criteria(int codeGenTemplateSourceId)
            {
                CodeGenTemplateSourceId = codeGenTemplateSourceId;
            }
        }
        #endregion Criteria

        #region Constructor, Primary Fetch/Create/Insert and other methods

        private CodeGenTemplateSourceEdit()
        {
            // Use factory methods and do not use direct creation.
        }
        #endregion Constructor, Primary Fetch/Create/Insert and other methods

        #region Authorization
        /// <summary>
        /// Define user permission authorization rules for this Class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            // Create CanExecuteMethod rules.
            BusinessRules.AddRule(typeof (CodeGenTemplateSourceEdit),
                new IsInRole(AuthorizationActions.CreateObject, "Users"));
            // Fetch CanExecuteMethod rules.
            BusinessRules.AddRule(typeof (CodeGenTemplateSourceEdit),
                new IsInRole(AuthorizationActions.GetObject, "Users"));
            // Update CanExecuteMethod rules.
            BusinessRules.AddRule(typeof (CodeGenTemplateSourceEdit),
                new IsInRole(AuthorizationActions.EditObject, "Users"));
            // Delete CanExecuteMethod rules.
            BusinessRules.AddRule(typeof (CodeGenTemplateSourceEdit),
                new IsInRole(AuthorizationActions.DeleteObject, "Users"));
        }
        #endregion Authorization

        #region Business logic
        #endregion Business logic

        #region Data Access

        /// <summary>
        /// Asynchronously creates a new <see cref="CodeGenTemplateSourceEdit"/> object.
        /// Loaded in the Data Portal, asynchronous method.
        /// </summary>
        /// <returns>Task to allow the async server side data portal to await completion of this method on the server before returning to the client side.</returns>
        [Create]
        [RunLocal]
        private Task DataPortal_CreateAsync()
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_sourceLastModifiedAtProperty, new DateTime(1980, 1, 1));
                LoadProperty(_isEnabledProperty, true);
                LoadProperty(_codeGenTemplateSourceTypeProperty, CodeGenTemplateSourceTypes.CodeGenFiles);

                LoadProperty(_createdByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
            }

            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Asynchronously loads a <see cref="CodeGenTemplateSourceEdit"/> object, based on given parameters.
        /// Loaded in the Data Portal, asynchronous method.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <param name="repository">Repository for Data Access.</param>
        /// <returns>Task to allow the async server side data portal to await completion of this method before returning to the client side.</returns>
        [Fetch]
        private async Task DataPortal_FetchAsync(Criteria criteria, [Inject]ICodeGenTemplateSourceRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var data = await repository.FetchAsync(criteria.CodeGenTemplateSourceId);
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Asynchronously loads this <see cref="CodeGenTemplateSourceEdit"/> object from the given DTO.
        /// Loaded in the Data Portal, asynchronous method.
        /// </summary>
        /// <param name="data">The <see cref="CodeGenTemplateSourceDTO"/> DTO.</param>
        /// <returns>Task to allow the async server side data portal to await completion of this method on the server before returning to the client side.</returns>
        private Task LoadObjectAsync(CodeGenTemplateSourceDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_codeGenTemplateSourceIdProperty, data.CodeGenTemplateSourceId);
                LoadProperty(_codeGenTemplateSourceTypeProperty, (CodeGenTemplateSourceTypes)data.CodeGenTemplateSourceTypeId);
                LoadProperty(_codeGenTemplateSourceCodeProperty, data.CodeGenTemplateSourceCode);
                LoadProperty(_sourceNameProperty, data.SourceName);
                LoadProperty(_sourcePathProperty, data.SourcePath);
                LoadProperty(_sourceSubPathProperty, data.SourceSubPath);
                LoadProperty(_sourceLastModifiedAtProperty, data.SourceLastModifiedAt);
                LoadProperty(_isEnabledProperty, data.IsEnabled);

                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);

                LoadSourcePathAndFileName(data);
            }

            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Loads the source path and file name.
        /// </summary>
        private void LoadSourcePathAndFileName(CodeGenTemplateSourceDTO data)
        {
            var path = data.SourceSubPath;
            if (!string.IsNullOrWhiteSpace(data.SourcePath))
            {
                path = Path.Combine(data.SourcePath, data.SourceSubPath);
            }

            LoadProperty(_sourcePathAndFileNameProperty, path);
        }

        /// <summary>
        /// Asynchronously inserts a new <see cref="CodeGenTemplateSourceEdit"/> object in the database.
        /// Loaded in the Data Portal, asynchronous method.
        /// </summary>
        /// <param name="repository">Code Generation Template Source repository, Injected by CSLA.</param>
        /// <remarks>It's the UI's job to call <see cref="BusinessBase.SaveAsync()"/>.</remarks>
        /// <returns>Task to allow the async server side data portal to await completion.</returns>
        [Insert]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_InsertAsync([Inject] ICodeGenTemplateSourceRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var dto = LoadDTO();
            dto = await repository.InsertAsync(dto);
            LoadObjectChanges(dto);
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Asynchronously updates in the database all changes made to the <see cref="CodeGenTemplateSourceEdit"/> object.
        /// Loaded in the Data Portal, asynchronous method.
        /// </summary>
        /// <param name="repository">Code Generation Template Source repository, Injected by CSLA.</param>
        /// <remarks>It's the UI's job to call <see cref="BusinessBase.SaveAsync()"/>.</remarks>
        /// <returns>Task to allow the async server side data portal to await completion.</returns>
        [Update]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_UpdateAsync([Inject] ICodeGenTemplateSourceRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
                
            if(IsSelfDirty)
            {
                var dto = LoadDTO();
                dto = await repository.UpdateAsync(dto);
                LoadObjectChanges(dto);
            }

            FieldManager.UpdateChildren(this);
        }

        private CodeGenTemplateSourceDTO LoadDTO()
        {
            return new CodeGenTemplateSourceDTO()
            {
                CodeGenTemplateSourceId = ReadProperty(_codeGenTemplateSourceIdProperty),
                CodeGenTemplateSourceTypeId = (short)ReadProperty(_codeGenTemplateSourceTypeProperty),
                CodeGenTemplateSourceCode = ReadProperty(_codeGenTemplateSourceCodeProperty),
                SourceName = ReadProperty(_sourceNameProperty),
                SourcePath = ReadProperty(_sourcePathProperty),
                SourceSubPath = ReadProperty(_sourceSubPathProperty),
                SourceLastModifiedAt = ReadProperty(_sourceLastModifiedAtProperty),
                IsEnabled = ReadProperty(_isEnabledProperty),

                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty),
            };
        }

        /// <summary>
        /// Loads the object changes.
        /// </summary>
        /// <param name="data">The data.</param>
        private void LoadObjectChanges(CodeGenTemplateSourceDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_codeGenTemplateSourceIdProperty, data.CodeGenTemplateSourceId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// Asynchronously deletes the <see cref="CodeGenTemplateSourceEdit"/> object identified by the criteria.
        /// Loaded in the Data Portal, asynchronous method.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <param name="repository">Code Generation Template Source repository, Injected by CSLA.</param>
        /// <returns>Task to allow the async server side data portal to await completion.</returns>
        [Delete]
        private async Task DataPortal_DeleteAsync(Criteria criteria, [Inject] ICodeGenTemplateSourceRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            await repository.DeleteAsync(criteria.CodeGenTemplateSourceId);
        }
        #endregion Data Access
    }
}
