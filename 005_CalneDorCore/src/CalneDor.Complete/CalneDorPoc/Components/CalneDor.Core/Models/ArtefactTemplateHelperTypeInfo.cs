/*
 * Represents one artefact template helper type as a read-only CSLA child item, filled from an
 * ArtefactTemplateHelperTypeDTO when a parent calls the data portal's child fetch.
 * ArtefactTemplateHelperTypeList creates one item per DTO returned by the repository.
 * ArtefactTemplateHelperTypeLookup keys its cache on this item's CodeGenTemplateSourceCode and
 * ArtefactTemplateHelperTypeCode, with the id as the value. Unlike the editable type, it carries
 * CodeGenTemplateSourceCode and has no audit fields.
 */
using System;
using Csla;
using Csla.Rules;
using CalneDor.Validation.Core;
using System.ComponentModel.DataAnnotations;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
    [Serializable]
    public class ArtefactTemplateHelperTypeInfo : ReadOnlyBase<ArtefactTemplateHelperTypeInfo>
    {
        #region Property Registration

        /// <summary>
        /// None of these properties has a setter; values enter only through LoadProperty in
        /// LoadObjectAsync.
        /// </summary>
        private static readonly PropertyInfo<int> _artefactTemplateHelperTypeIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateHelperTypeId));
        private static readonly PropertyInfo<int> _codeGenTemplateSourceIdProperty = RegisterProperty<int>(nameof(CodeGenTemplateSourceId));
        private static readonly PropertyInfo<string> _codeGenTemplateSourceCodeProperty = RegisterProperty<string>(nameof(CodeGenTemplateSourceCode));
        private static readonly PropertyInfo<string> _artefactTemplateHelperTypeCodeProperty = RegisterProperty<string>(nameof(ArtefactTemplateHelperTypeCode));
        private static readonly PropertyInfo<string> _artefactTemplateHelperTypeKnownAsNameProperty = RegisterProperty<string>(nameof(ArtefactTemplateHelperTypeKnownAsName));
        private static readonly PropertyInfo<string> _artefactTemplateHelperTypeFullTypeNameProperty = RegisterProperty<string>(nameof(ArtefactTemplateHelperTypeFullTypeName));

        #endregion

        #region Business Properties

        public int ArtefactTemplateHelperTypeId
        {
            get { return GetProperty(_artefactTemplateHelperTypeIdProperty); }
        }

        public int CodeGenTemplateSourceId
        {
            get { return GetProperty(_codeGenTemplateSourceIdProperty); }
        }

        /// <summary>
        /// Supplied by the DTO alongside the id. The lookup uses it as the first half of its key.
        /// </summary>
        public string CodeGenTemplateSourceCode
        {
            get { return GetProperty(_codeGenTemplateSourceCodeProperty); }
        }

        public string ArtefactTemplateHelperTypeCode
        {
            get { return GetProperty(_artefactTemplateHelperTypeCodeProperty); }
        }
        
        public string ArtefactTemplateHelperTypeKnownAsName
        {
            get { return GetProperty(_artefactTemplateHelperTypeKnownAsNameProperty); }
        }
        
        public string ArtefactTemplateHelperTypeFullTypeName
        {
            get { return GetProperty(_artefactTemplateHelperTypeFullTypeNameProperty); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so only the data portal creates instances.
        /// </summary>
        private ArtefactTemplateHelperTypeInfo() { }
        #endregion

        #region Data Access Portal

        /// <summary>
        /// Invoked with the DTO passed to DataPortal.FetchChildAsync; no repository is used here.
        /// </summary>
        [FetchChild]
        private async System.Threading.Tasks.Task DataPortal_FetchChildAsync(ArtefactTemplateHelperTypeDTO data)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Copies six DTO fields in directly. Read-only objects have no validation rules, so
        /// neither BypassPropertyChecks nor CheckRules is needed.
        /// </summary>
        private System.Threading.Tasks.Task LoadObjectAsync(ArtefactTemplateHelperTypeDTO data)
        {
            LoadProperty(_artefactTemplateHelperTypeIdProperty, data.ArtefactTemplateHelperTypeId);
            LoadProperty(_codeGenTemplateSourceIdProperty, data.CodeGenTemplateSourceId);
            LoadProperty(_codeGenTemplateSourceCodeProperty, data.CodeGenTemplateSourceCode);
            LoadProperty(_artefactTemplateHelperTypeCodeProperty, data.ArtefactTemplateHelperTypeCode);
            LoadProperty(_artefactTemplateHelperTypeKnownAsNameProperty, data.ArtefactTemplateHelperTypeKnownAsName);
            LoadProperty(_artefactTemplateHelperTypeFullTypeNameProperty, data.ArtefactTemplateHelperTypeFullTypeName);

            return System.Threading.Tasks.Task.CompletedTask;
        }

        #endregion
    }
}
