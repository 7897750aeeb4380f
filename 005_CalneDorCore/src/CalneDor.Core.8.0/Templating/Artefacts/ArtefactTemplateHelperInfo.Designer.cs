using System;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
    /// <inheritdoc />
    /// <remarks>
    /// This is a read-only object representing a child object. It can be displayed in a<br />
    /// DataGrid or other place where you would have a list of widget. Since it<br />
    /// is defined as a child rather than a root object, it has no Save (insert, update or delete) methods.<br />
    /// <br />
    /// This is a generated base class of <see cref="ArtefactTemplateHelperInfo" /> business object.
    /// </remarks>
    [Serializable]
    public partial class ArtefactTemplateHelperInfo : ReadOnlyBase<ArtefactTemplateHelperInfo>
    {
        #region Static Fields

        private static readonly PropertyInfo<int> _artefactTemplateHelperIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateHelperId));
        private static readonly PropertyInfo<int> _artefactTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateId));
        private static readonly PropertyInfo<string> _codeGenTemplateSourceCodeProperty = RegisterProperty<string>(nameof(CodeGenTemplateSourceCode));
        private static readonly PropertyInfo<string> _artefactTemplateHelperTypeCodeProperty = RegisterProperty<string>(nameof(ArtefactTemplateHelperTypeCode));
        private static readonly PropertyInfo<string> _artefactTemplateHelperTypeNameProperty = RegisterProperty<string>(nameof(ArtefactTemplateHelperTypeKnownAsName));
        private static readonly PropertyInfo<string> _artefactTemplateHelperTypeFullTypeNameProperty = RegisterProperty<string>(nameof(ArtefactTemplateHelperTypeFullTypeName));

        #endregion Static Fields

        #region Properties

        /// <summary>
        /// Gets the Artefact Template Helper value.
        /// </summary>
        public int ArtefactTemplateHelperId
            => GetProperty(_artefactTemplateHelperIdProperty);

        /// <summary>
        /// Gets the Artefact Template value.
        /// </summary>
        public int ArtefactTemplateId
            => GetProperty(_artefactTemplateIdProperty);

        /// <summary>
        /// Gets the CodeGen Template Source Code value.
        /// </summary>
        public string CodeGenTemplateSourceCode
            => GetProperty(_codeGenTemplateSourceCodeProperty);

        /// <summary>
        /// Gets the Artefact Template Helper Type Code value.
        /// </summary>
        public string ArtefactTemplateHelperTypeCode
            => GetProperty(_artefactTemplateHelperTypeCodeProperty);

        /// <summary>
        /// Gets the Artefact Template Helper Type Known As Name value.
        /// </summary>
        public string ArtefactTemplateHelperTypeKnownAsName
            => GetProperty(_artefactTemplateHelperTypeNameProperty);

        /// <summary>
        /// Gets the Artefact Template Helper Type Full Type Name value.
        /// </summary>
        public string ArtefactTemplateHelperTypeFullTypeName
            => GetProperty(_artefactTemplateHelperTypeFullTypeNameProperty);

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ArtefactTemplateHelperInfo" /> class.
        /// </summary>
        /// <remarks> Do not use to create a Csla object. Use factory methods instead.</remarks>
        private ArtefactTemplateHelperInfo()
        {
            // Use factory methods and do not use direct creation.
        }

        #endregion Constructor

        #region Data Access

        /// <summary>
        /// Loads a <see cref="ArtefactTemplateHelperInfo" /> object from the given ArtefactTemplateHelperInfoDTO.
        /// </summary>
        /// <param name="data">The ArtefactTemplateHelperInfoDTO to use.</param>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(ArtefactTemplateHelperInfoDTO data)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Loads a <see cref="ArtefactTemplateHelperInfo" /> object from the given ArtefactTemplateHelperInfoDTO.
        /// </summary>
        /// <param name="data">The ArtefactTemplateHelperInfoDTO to use.</param>
        private Task LoadObjectAsync(ArtefactTemplateHelperInfoDTO data)
        {
            LoadProperty(_artefactTemplateHelperIdProperty, data.ArtefactTemplateHelperId);
            LoadProperty(_artefactTemplateIdProperty, data.ArtefactTemplateId);
            LoadProperty(_codeGenTemplateSourceCodeProperty, data.CodeGenTemplateSourceCode);
            LoadProperty(_artefactTemplateHelperTypeCodeProperty, data.ArtefactTemplateHelperTypeCode);
            LoadProperty(_artefactTemplateHelperTypeNameProperty, data.ArtefactTemplateHelperTypeKnownAsName);
            LoadProperty(_artefactTemplateHelperTypeFullTypeNameProperty, data.ArtefactTemplateHelperTypeFullTypeName);
            return Task.CompletedTask;
        }

        #endregion Data Access
    }
}
