/*
 * Holds one template category as a read-only CSLA business object whose five values are copied
 * from a data-transfer object. It is only ever built as a child: the data portal calls the
 * fetch-child method with a DTO, which passes it to the loader. After loading, the properties
 * expose the values and offer no setters. The category list creates one of these for each DTO it
 * receives.
 */
using System;
using Csla;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
    [Serializable]
    public class ArtefactSetTemplateCategoryInfo : ReadOnlyBase<ArtefactSetTemplateCategoryInfo>
    {
        public int ArtefactSetTemplateCategoryId {
            get { return GetProperty(_artefactSetTemplateCategoryIdProperty); }
        }
        /// <summary>
        /// The registered property metadata lets CSLA store and read the value through GetProperty
        /// and LoadProperty; each getter in this class pairs with the field that follows it.
        /// </summary>
        private static readonly PropertyInfo<int> _artefactSetTemplateCategoryIdProperty = RegisterProperty<int>(nameof(ArtefactSetTemplateCategoryId));

        public string ArtefactSetTemplateCategoryCode {
            get { return GetProperty(_artefactSetTemplateCategoryCodeProperty); }
        }
        private static readonly PropertyInfo<string> _artefactSetTemplateCategoryCodeProperty = RegisterProperty<string>(nameof(ArtefactSetTemplateCategoryCode));

        public string ArtefactSetTemplateCategoryName {
            get { return GetProperty(_artefactSetTemplateCategoryNameProperty); }
        }
        private static readonly PropertyInfo<string> _artefactSetTemplateCategoryNameProperty = RegisterProperty<string>(nameof(ArtefactSetTemplateCategoryName));

        public int CodeGenTemplateSourceId {
            get { return GetProperty(_codeGenTemplateSourceIdProperty); }
        }
        private static readonly PropertyInfo<int> _codeGenTemplateSourceIdProperty = RegisterProperty<int>(nameof(CodeGenTemplateSourceId));

        public int ParentArtefactSetTemplateCategoryId {
            get { return GetProperty(_parentArtefactSetTemplateCategoryIdProperty); }
        }
        private static readonly PropertyInfo<int> _parentArtefactSetTemplateCategoryIdProperty = RegisterProperty<int>(nameof(ParentArtefactSetTemplateCategoryId));

        #region Constructors

        /// <summary>
        /// Private so that callers cannot create instances directly; the data portal constructs
        /// them when a child fetch runs.
        /// </summary>
        private ArtefactSetTemplateCategoryInfo() { /* require use of factory method */ }

        #endregion

        #region Data Access

        /// <summary>
        /// The data portal runs this when a parent requests a child fetch with a category DTO, as
        /// the category list does for each item.
        /// </summary>
        [FetchChild]
        private void DataPortal_FetchChild(ArtefactSetTemplateCategoryDTO data)
        {
            LoadObject(data);
        }

        /// <summary>
        /// LoadProperty sets values without authorization or rule checks, which is how a read-only
        /// object is filled when its properties have no setters.
        /// </summary>
        private void LoadObject(ArtefactSetTemplateCategoryDTO data)
        {
            LoadProperty(_artefactSetTemplateCategoryIdProperty, data.ArtefactSetTemplateCategoryId);
            LoadProperty(_artefactSetTemplateCategoryCodeProperty, data.ArtefactSetTemplateCategoryCode);
            LoadProperty(_artefactSetTemplateCategoryNameProperty, data.ArtefactSetTemplateCategoryName);
            LoadProperty(_codeGenTemplateSourceIdProperty, data.CodeGenTemplateSourceId);
            LoadProperty(_parentArtefactSetTemplateCategoryIdProperty, data.ParentArtefactSetTemplateCategoryId);
        }

        #endregion
    }
}
