using System;
using System.Threading.Tasks;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
    /// <summary>
    /// Read-only class that contains all available metadata on a Code Generation Template.
    /// </summary>
    [Serializable]
    public class CodeGenTemplateSourceInfo: ReadOnlyBase<CodeGenTemplateSourceInfo>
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
        /// Gets the code gen template source type.
        /// </summary>
        /// <value>The code gen template source type.</value>
        public CodeGenTemplateSourceTypes CodeGenTemplateSourceType => GetProperty(_codeGenTemplateSourceTypeProperty);

        /// <summary>
        /// Maintains metadata about <see cref="CodeGenTemplateSourceCode" /> property.
        /// </summary>
        private static readonly PropertyInfo<string> _codeGenTemplateSourceCodeProperty =
            RegisterProperty<string>(p => p.CodeGenTemplateSourceCode);

        /// <summary>
        /// Gets the Source Code.
        /// </summary>
        /// <value>The Source Code.</value>
        public string CodeGenTemplateSourceCode => GetProperty(_codeGenTemplateSourceCodeProperty);

        /// <summary>
        /// Maintains metadata about <see cref="SourceName" /> property.
        /// </summary>
        private static readonly PropertyInfo<string> _sourceNameProperty =
            RegisterProperty<string>(p => p.SourceName);

        /// <summary>
        /// Gets the Source Name.
        /// </summary>
        /// <value>The Source Name.</value>
        public string SourceName => GetProperty(_sourceNameProperty);

        /// <summary>
        /// Maintains metadata about <see cref="SourcePath" /> property.
        /// </summary>
        private static readonly PropertyInfo<string> _sourcePathProperty =
            RegisterProperty<string>(p => p.SourcePath);

        /// <summary>
        /// Gets the path of the code generation template. This does not include the filename.
        /// </summary>
        /// <value>The path of the code generation template.</value>
        public string SourcePath => GetProperty(_sourcePathProperty);

        /// <summary>
        /// Maintains metadata about <see cref="SourceSubPath" /> property.
        /// </summary>
        private static readonly PropertyInfo<string> _sourceSubPathProperty =
            RegisterProperty<string>(p => p.SourceSubPath);

        /// <summary>
        /// Gets the additional path of the code generation template. This does not include the filename.
        /// </summary>
        /// <value>The additional path of the code generation template.</value>
        public string SourceSubPath => GetProperty(_sourceSubPathProperty);

        /// <summary>
        /// Maintains metadata about <see cref="SourceLastModifiedAt" /> property.
        /// </summary>
        private static readonly PropertyInfo<DateTime> _sourceLastModifiedAtProperty =
            RegisterProperty<DateTime>(p => p.SourceLastModifiedAt);

        /// <summary>
        /// Gets the last modified date for the file that contains this code generation template.
        /// </summary>
        /// <value>The last modified date for the file that contains this code generation template.</value>
        public DateTime SourceLastModifiedAt => GetProperty(_sourceLastModifiedAtProperty);

        /// <summary>
        /// Maintains metadata about <see cref="IsEnabled" /> property.
        /// </summary>
        private static readonly PropertyInfo<bool> _isEnabledProperty =
            RegisterProperty<bool>(p => p.IsEnabled);

        /// <summary>
        /// Gets a value indicating whether this template is enabled for use.
        /// </summary>
        /// <value><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</value>
        public bool IsEnabled => GetProperty(_isEnabledProperty);

        /// <summary>
        /// Maintains metadata about <see cref="IsEditable" /> property.
        /// </summary>
        private static readonly PropertyInfo<bool> _isEditableProperty =
            RegisterProperty<bool>(p => p.IsEditable);

        /// <summary>
        /// Gets a value indicating whether this instance is editable or not.
        /// Template is editable in the UI if <see cref="SourcePath"/> is not empty.
        /// </summary>
        /// <value><c>true</c> if this instance is editable; otherwise, <c>false</c>.</value>
        public bool IsEditable => GetProperty(_isEditableProperty);

        /// <summary>
        /// Maintains metadata about <see cref="IsDeletable" /> property.
        /// </summary>
        private static readonly PropertyInfo<bool> _isDeletableProperty =
             RegisterProperty<bool>(p => p.IsDeletable);

        /// <summary>
        /// Gets a value indicating whether this instance is deletable or not.
        /// Template is deletable if <see cref="SourcePath"/> is not empty.
        /// </summary>
        /// <value><c>true</c> if this instance is deletable; otherwise, <c>false</c>.</value>
        public bool IsDeletable => GetProperty(_isDeletableProperty);
        #endregion Business Properties

        #region Editing business object factory

        #endregion Editing business object factory

        #region Authorization
        #endregion Authorization

        #region Business logic

        #endregion Business logic

        #region Criteria
        #endregion Criteria

        #region Constructor, Primary Fetch/Create/Insert and other methods

        private CodeGenTemplateSourceInfo()
        {
            // Use factory methods and do not use direct creation.
        }
        #endregion Constructor, Primary Fetch/Create/Insert and other methods

        #region Data Access

        /// <summary>
        /// Loads a <see cref="CodeGenTemplateSourceInfo" /> object, based on given parameters.
        /// Loaded in the Data Portal, asynchronous method.
        /// </summary>
        /// <param name="data">DTO for data reading</param>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(CodeGenTemplateSourceDTO data)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Asynchronously loads this object from a DTO. Loaded in the Data Portal, asynchronous method.
        /// </summary>
        /// <param name="data">DTO containing data.</param>
        private Task LoadObjectAsync(CodeGenTemplateSourceDTO data)
        {
            LoadProperty(_codeGenTemplateSourceIdProperty, data.CodeGenTemplateSourceId);
            LoadProperty(_codeGenTemplateSourceTypeProperty, (CodeGenTemplateSourceTypes)data.CodeGenTemplateSourceTypeId);
            LoadProperty(_codeGenTemplateSourceCodeProperty, data.CodeGenTemplateSourceCode);
            LoadProperty(_sourceNameProperty, data.SourceName);
            LoadProperty(_sourcePathProperty, data.SourcePath);
            LoadProperty(_sourceSubPathProperty, data.SourceSubPath);
            LoadProperty(_sourceLastModifiedAtProperty, data.SourceLastModifiedAt);
            LoadProperty(_isEnabledProperty, data.IsEnabled);

            LoadProperty(_isEditableProperty, string.IsNullOrWhiteSpace(data.SourcePath) == false);
            LoadProperty(_isDeletableProperty, string.IsNullOrWhiteSpace(data.SourcePath) == false);

            return Task.CompletedTask;
        }
        #endregion Data Access
    }
}
