/*
 * Represents one artefact template as a read-only CSLA child object, filled from an
 * ArtefactTemplateDTO when a parent calls the data portal's child fetch. The private constructor
 * and the single [FetchChild] method mean instances come only from that path, with no repository
 * and no validation rules involved. Besides the id, the codes and the text fields, it carries the
 * artefact type and a RequiresDataStructure flag, both copied unchanged from the DTO.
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
    public class ArtefactTemplateInfo : ReadOnlyBase<ArtefactTemplateInfo>
    {
        #region Property Registration

        /// <summary>
        /// Each registered property has only a getter. Values are set solely by LoadProperty below,
        /// and GetProperty reads them through CSLA's property authorization.
        /// </summary>
        private static readonly PropertyInfo<int> _artefactTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateId));
        private static readonly PropertyInfo<int> _codeGenTemplateSourceIdProperty = RegisterProperty<int>(nameof(CodeGenTemplateSourceId));
        private static readonly PropertyInfo<string> _codeGenTemplateSourceCodeProperty = RegisterProperty<string>(nameof(CodeGenTemplateSourceCode));
        private static readonly PropertyInfo<string> _artefactTemplateCodeProperty = RegisterProperty<string>(nameof(ArtefactTemplateCode));
        private static readonly PropertyInfo<string> _artefactTemplateNameProperty = RegisterProperty<string>(nameof(ArtefactTemplateName));
        private static readonly PropertyInfo<string> _artefactTemplateDescriptionProperty = RegisterProperty<string>(nameof(ArtefactTemplateDescription));
        private static readonly PropertyInfo<ArtefactTypes> _artefactTypeProperty = RegisterProperty<ArtefactTypes>(nameof(ArtefactType));
        private static readonly PropertyInfo<bool> _requiresDataStructureProperty = RegisterProperty<bool>(nameof(RequiresDataStructure));

        #endregion

        #region Business Properties

        public int ArtefactTemplateId
        {
            get { return GetProperty(_artefactTemplateIdProperty); }
        }

        public int CodeGenTemplateSourceId
        {
            get { return GetProperty(_codeGenTemplateSourceIdProperty); }
        }

        /// <summary>
        /// Taken from the DTO together with CodeGenTemplateSourceId, so the item exposes both the
        /// id and the code.
        /// </summary>
        public string CodeGenTemplateSourceCode
        {
            get { return GetProperty(_codeGenTemplateSourceCodeProperty); }
        }

        public string ArtefactTemplateCode
        {
            get { return GetProperty(_artefactTemplateCodeProperty); }
        }
        
        public string ArtefactTemplateName
        {
            get { return GetProperty(_artefactTemplateNameProperty); }
        }
        
        public string ArtefactTemplateDescription
        {
            get { return GetProperty(_artefactTemplateDescriptionProperty); }
        }
        
        /// <summary>
        /// Holds the ArtefactTypes value copied from the DTO; no range check is made here.
        /// </summary>
        public ArtefactTypes ArtefactType
        {
            get { return GetProperty(_artefactTypeProperty); }
        }
        
        public bool RequiresDataStructure
        {
            get { return GetProperty(_requiresDataStructureProperty); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so only the data portal creates instances.
        /// </summary>
        private ArtefactTemplateInfo() { }
        #endregion

        #region Data Access Portal

        /// <summary>
        /// The data portal finds this method by its [FetchChild] attribute, not by its name. It
        /// receives the DTO given to DataPortal.FetchChildAsync.
        /// </summary>
        [FetchChild]
        private async System.Threading.Tasks.Task DataPortal_FetchChild(ArtefactTemplateDTO data)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Copies all eight DTO fields in. Read-only objects run no validation, so no bypass or
        /// rule check follows, and the method returns an already completed task.
        /// </summary>
        private System.Threading.Tasks.Task LoadObjectAsync(ArtefactTemplateDTO data)
        {
            LoadProperty(_artefactTemplateIdProperty, data.ArtefactTemplateId);
            LoadProperty(_codeGenTemplateSourceIdProperty, data.CodeGenTemplateSourceId);
            LoadProperty(_codeGenTemplateSourceCodeProperty, data.CodeGenTemplateSourceCode);
            LoadProperty(_artefactTemplateCodeProperty, data.ArtefactTemplateCode);
            LoadProperty(_artefactTemplateNameProperty, data.ArtefactTemplateName);
            LoadProperty(_artefactTemplateDescriptionProperty, data.ArtefactTemplateDescription);
            LoadProperty(_artefactTypeProperty, data.ArtefactType);
            LoadProperty(_requiresDataStructureProperty, data.RequiresDataStructure);

            return System.Threading.Tasks.Task.CompletedTask;
        }

        #endregion
    }
}
