using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Threading.Tasks;
using System.Transactions;
using Csla;
using Csla.Core;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Core.Templating;
using CalneDor.Validation.Core;


namespace CalneDor.Core.Design
{
    /// <summary>
    /// Represents an artefact being edited.
    /// </summary>
    [Serializable]
    public class ArtefactEdit : BusinessBase<ArtefactEdit>
    {
        #region Properties

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.ArtefactId
        /// </summary>
        private static readonly PropertyInfo<int> _artefactIdProperty = RegisterProperty<int>(nameof(ArtefactId));
        /// <summary>
        /// Gets the unique id of the artefact being edited.
        /// </summary>
        /// <value>An integer value</value>
        public int ArtefactId
        {
            get { return GetProperty(_artefactIdProperty); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.DesignVersionId
        /// </summary>
        private static readonly PropertyInfo<int> _designVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
        /// <summary>
        /// Gets the unique id of the design version the artefact belongs to.
        /// </summary>
        /// <value>An integer value</value>
        public int DesignVersionId
        {
            get { return GetProperty(_designVersionIdProperty); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.ArtefactName
        /// </summary>
        private static readonly PropertyInfo<string> _artefactNameProperty = RegisterProperty<string>(nameof(ArtefactName));
        /// <summary>
        /// Gets or sets the name of the artefact. This must be unique at its level in the hierarchy.
        /// </summary>
        /// <value>A string value</value>
        [Required, MaxLength(128)]
        [CharacterSet(nameof(ArtefactName))]
        public string ArtefactName
        {
            get { return GetProperty(_artefactNameProperty); }
            set { SetProperty(_artefactNameProperty, value); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.ArtefactType
        /// </summary>
        private static readonly PropertyInfo<ArtefactTypes> _artefactTypeProperty = RegisterProperty<ArtefactTypes>(nameof(ArtefactType));
        /// <summary>
        /// Gets or sets the artefact type on the underlying artefact
        /// template.
        /// </summary>
        /// <value>An <see cref="ArtefactTypes"/> value</value>
        public ArtefactTypes ArtefactType
        {
            get { return GetProperty(_artefactTypeProperty); }
            set { SetProperty(_artefactTypeProperty, value); }
        }


        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.ParentArtefactId
        /// </summary>
        private static readonly PropertyInfo<int> _parentArtefactIdProperty = RegisterProperty<int>(nameof(ParentArtefactId));
        /// <summary>
        /// Gets or sets the unique id of this artefact's parent, or zero if it is a root level artefact.
        /// </summary>
        /// <value>An integer value</value>
        public int ParentArtefactId
        {
            get { return GetProperty(_parentArtefactIdProperty); }
            set { SetProperty(_parentArtefactIdProperty, value); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.ParentArtefactName
        /// </summary>
        private static readonly PropertyInfo<string> _parentArtefactNameProperty = RegisterProperty<string>(nameof(ParentArtefactName));
        /// <summary>
        /// Gets or sets the name of this artefact's parent, or Root if it is the top artefact.
        /// </summary>
        /// <value>An string value</value>
        public string ParentArtefactName
        {
            get { return GetProperty(_parentArtefactNameProperty); }
            set { SetProperty(_parentArtefactNameProperty, value); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.ArtefactTemplateId
        /// </summary>
        private static readonly PropertyInfo<int> _artefactTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateId));
        /// <summary>
        /// Gets or sets the unique id of this artefact's template.
        /// </summary>
        /// <value>An integer value</value>
        public int ArtefactTemplateId
        {
            get { return GetProperty(_artefactTemplateIdProperty); }
            private set { SetProperty(_artefactTemplateIdProperty, value); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.ArtefactTemplateName
        /// </summary>
        private static readonly PropertyInfo<string> _artefactTemplateNameProperty = RegisterProperty<string>(nameof(ArtefactTemplateName));
        /// <summary>
        /// Gets or sets the name of this artefact's template.
        /// </summary>
        /// <value>An string value</value>
        public string ArtefactTemplateName
        {
            get { return GetProperty(_artefactTemplateNameProperty); }
            private set { SetProperty(_artefactTemplateNameProperty, value); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.DataStructureId
        /// </summary>
        private static readonly PropertyInfo<int> _dataStructureIdProperty = RegisterProperty<int>(nameof(DataStructureId));
        /// <summary>
        /// Gets or sets the unique id of the data structure this artefact is mapped to.
        /// </summary>
        /// <value>An integer value</value>
        public int DataStructureId
        {
            get { return GetProperty(_dataStructureIdProperty); }
            set { SetProperty(_dataStructureIdProperty, value); }
        }

        /// <summary>
        /// Name of the data structure
        /// </summary>
        private static readonly PropertyInfo<string> _dataStructureNameProperty = RegisterProperty<string>(nameof(DataStructureName));
        /// <summary>
        /// Gets the name of the mapped data structure for this artefact.
        /// </summary>
        /// <value>A string value</value>
        public string DataStructureName
        {
            get { return GetProperty(_dataStructureNameProperty); }
            private set { SetProperty(_dataStructureNameProperty, value); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.ArtefactSummary
        /// </summary>
        private static readonly PropertyInfo<string> _artefactSummaryProperty = RegisterProperty<string>(nameof(ArtefactSummary));
        /// <summary>
        /// Gets or sets a summary of the artefact.
        /// </summary>
        /// <value>A string value</value>
        [MaxLength(500)]
        [CharacterSet("LatinFreeTextMultiLine")]
        public string ArtefactSummary
        {
            get { return GetProperty(_artefactSummaryProperty); }
            set { SetProperty(_artefactSummaryProperty, value); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.ArtefactDetails
        /// </summary>
        private static readonly PropertyInfo<string> _artefactDetailsProperty = RegisterProperty<string>(nameof(ArtefactDetails));
        /// <summary>
        /// Gets or sets the artefact details.
        /// </summary>
        public string ArtefactDetails
        {
            get { return GetProperty(_artefactDetailsProperty); }
            set { SetProperty(_artefactDetailsProperty, value); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.OutputNamingTemplate
        /// </summary>
        private static readonly PropertyInfo<string> _outputNamingTemplateProperty = RegisterProperty<string>(nameof(OutputNamingTemplate));
        /// <summary>
        /// Gets or sets the output naming template for the artefact.
        /// </summary>
        /// <value>A string value</value>
        [Required, MaxLength(1000), CharacterSet("NamingTemplate")]
        public string OutputNamingTemplate
        {
            get { return GetProperty(_outputNamingTemplateProperty); }
            set { SetProperty(_outputNamingTemplateProperty, value); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.GenerationBehaviour
        /// </summary>
        private static readonly PropertyInfo<GenerationBehaviours> _generationBehaviourProperty = RegisterProperty<GenerationBehaviours>(nameof(GenerationBehaviour));
        /// <summary>
        /// Gets or sets a value indicating how the file generation is determined for the artefact and its descendants.
        /// </summary>
        /// <value>A <see cref="GenerationBehaviours"/> value</value>
        public GenerationBehaviours GenerationBehaviour
        {
            get { return GetProperty(_generationBehaviourProperty); }
            set { SetProperty(_generationBehaviourProperty, value); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.LastGeneratedAt
        /// </summary>
        private static readonly PropertyInfo<DateTime> _lastGeneratedAtProperty = RegisterProperty<DateTime>(nameof(LastGeneratedAt));
        /// <summary>
        /// Gets a value indicating when the artefact was last generated.
        /// </summary>
        /// <value>A DateTime value</value>
        public DateTime LastGeneratedAt
        {
            get { return GetProperty(_lastGeneratedAtProperty); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.Sequence
        /// </summary>
        private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(nameof(Sequence));
        /// <summary>
        /// Gets or sets the sequence of the artefact.
        /// </summary>
        /// <value>An integer value</value>
        public int Sequence
        {
            get { return GetProperty(_sequenceProperty); }
            set { SetProperty(_sequenceProperty, value); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.CreatedAt
        /// </summary>
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        /// <summary>
        /// Gets a value indicating when the artefact was created.
        /// </summary>
        /// <value>A DateTime value</value>
        [Required]
        public DateTime CreatedAt
        {
            get { return GetProperty(_createdAtProperty); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.CreatedBy
        /// </summary>
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
        /// <summary>
        /// Gets a value indicating the user that created the artefact.
        /// </summary>
        /// <value>A string value</value>
        [Required]
        public string CreatedBy
        {
            get { return GetProperty(_createdByProperty); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.UpdatedAt
        /// </summary>
        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        /// <summary>
        /// Gets a value indicating when the artefact was updated.
        /// </summary>
        /// <value>A DateTime value</value>
        [Required]
        public DateTime UpdatedAt
        {
            get { return GetProperty(_updatedAtProperty); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.UpdatedBy
        /// </summary>
        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
        /// <summary>
        /// Gets a value indicating the user that updated the artefact.
        /// </summary>
        /// <value>A string value</value>
        [Required]
        public string UpdatedBy
        {
            get { return GetProperty(_updatedByProperty); }
        }

        /// <summary>
        /// CalneDor.Core.Design.ArtefactEdit.ArtefactProperties
        /// </summary>
        private static readonly PropertyInfo<ArtefactPropertyEdits> _artefactPropertiesProperty = RegisterProperty<ArtefactPropertyEdits>(nameof(ArtefactProperties));
        /// <summary>
        /// Gets the list of artefact properties for the artefact.
        /// </summary>
        public ArtefactPropertyEdits ArtefactProperties
        {
            get { return GetProperty(_artefactPropertiesProperty); }
        }

        #endregion

        #region Factory Methods

        private ArtefactEdit()
        { /* Require use of factory methods */ }

        /// <summary>
        /// Creates a new instance of the ArtefactEdit type.
        /// </summary>
        public static async Task<ArtefactEdit> NewArtefactAsync(int designVersionId, int artefactTemplateId, int parentArtefactId, int dataStructureId)
        {
            return await DataPortal.CreateAsync<ArtefactEdit>(new CreateCriteria(designVersionId, artefactTemplateId, parentArtefactId, dataStructureId));
        }


        /// <summary>
        /// Gets an existing artefact object by id.
        /// </summary>
        /// <param name="artefactId">The unique ID of the artefact to fetch.</param>
        public static async Task<ArtefactEdit> GetArtefactAsync(int artefactId)
        {
            return await DataPortal.FetchAsync<ArtefactEdit>(new Criteria(artefactId));
        }

        /// <summary>
        /// Deletes an existing artefact object by id.
        /// </summary>
        /// <param name="artefactId">The unique Id of the artefact to delete.</param>
        /// <remarks>
        /// Use where you require an artefact to be removed that you haven't loaded into memory previously.
        /// </remarks>
        public static async Task DeleteArtefactAsync(int artefactId)
        {
            await DataPortal.DeleteAsync<ArtefactEdit>(new Criteria(artefactId));
        }

        [Serializable]
        private class CreateCriteria : CriteriaBase<CreateCriteria>
        {
            public CreateCriteria(int designVersionId, int artefactTemplateId, int parentArtefactId, int dataStructureId)
            {
                DesignVersionId = designVersionId;
                ArtefactTemplateId = artefactTemplateId;
                ParentArtefactId = parentArtefactId;
                DataStructureId = dataStructureId;
            }

            private static readonly PropertyInfo<int> _designVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
            public int DesignVersionId
            {
                get { return ReadProperty(_designVersionIdProperty); }
                private set { LoadProperty(_designVersionIdProperty, value); }
            }

            private static readonly PropertyInfo<int> _artefactTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateId));
            public int ArtefactTemplateId
            {
                get { return ReadProperty(_artefactTemplateIdProperty); }
                private set { LoadProperty(_artefactTemplateIdProperty, value); }
            }

            private static readonly PropertyInfo<int> _parentArtefactIdProperty = RegisterProperty<int>(nameof(ParentArtefactId));
            public int ParentArtefactId
            {
                get { return ReadProperty(_parentArtefactIdProperty); }
                private set { LoadProperty(_parentArtefactIdProperty, value); }
            }

            private static readonly PropertyInfo<int> _dataStructureIdProperty = RegisterProperty<int>(nameof(DataStructureId));
            public int DataStructureId
            {
                get { return ReadProperty(_dataStructureIdProperty); }
                private set { LoadProperty(_dataStructureIdProperty, value); }
            }
        }

        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            public Criteria(int artefactId)
            {
                ArtefactId = artefactId;
            }

            private static readonly PropertyInfo<int> _artefactIdProperty = RegisterProperty<int>(nameof(ArtefactId));
            /// <summary>
            /// Gets the unique ID of the artefact to load.
            /// </summary>
            public int ArtefactId
            {
                get { return ReadProperty(_artefactIdProperty); }
                private set { LoadProperty(_artefactIdProperty, value); }
            }
        }

        #endregion

        #region Business Rules

        /// <summary>
        /// Adds the business rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }

        /// <summary>
        /// Allows you to add authorization rules.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(ArtefactEdit), new IsInRole(AuthorizationActions.GetObject, "Users"));
            BusinessRules.AddRule(typeof(ArtefactEdit), new IsInRole(AuthorizationActions.CreateObject, "Users"));

            BusinessRules.AddRule(typeof(ArtefactEdit), new IsInRole(AuthorizationActions.EditObject, "Users"));
            BusinessRules.AddRule(typeof(ArtefactEdit), new IsInRole(AuthorizationActions.DeleteObject, "Users"));
        }

        #endregion

        #region Data Access

        [Create]
        private async Task DataPortal_Create(CreateCriteria criteria,
        [Inject] IArtefactRepository repository)
        {
            int dataStructureId = 0;
            string dataStructureName = string.Empty;

            if (repository == null) throw new ArgumentNullException(nameof(repository));

            // Get the template for the new artefact
            var template = await ArtefactTemplateEdit.GetArtefactTemplateAsync(criteria.ArtefactTemplateId);

            if (template.RequiresDataStructure)
            {
                // this artefact type is mapped to a data structure
                // only use it if the calling code has provided an explicit mapping
                if (criteria.DataStructureId > 0)
                {
                    dataStructureId = criteria.DataStructureId;

                    var ds = await DataStructureEdit.GetDataStructureAsync(dataStructureId);
                    dataStructureName = ds.DataStructureName;
                }
            }

            using (BypassPropertyChecks)
            {
                LoadProperty(_createdByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);

                LoadProperty(_designVersionIdProperty, criteria.DesignVersionId);
                LoadProperty(_artefactTemplateIdProperty, template.ArtefactTemplateId);
                LoadProperty(_artefactTemplateNameProperty, template.ArtefactTemplateName);
                LoadProperty(_parentArtefactNameProperty, string.Empty);
                LoadProperty(_parentArtefactIdProperty, criteria.ParentArtefactId);
                LoadProperty(_dataStructureIdProperty, dataStructureId);
                LoadProperty(_dataStructureNameProperty, dataStructureName);

                LoadProperty(_artefactTypeProperty, template.ArtefactType);
                LoadProperty(_generationBehaviourProperty, GenerationBehaviours.AlwaysGenerate);
                LoadProperty(_outputNamingTemplateProperty, template.OutputNamingTemplate);
                LoadProperty(_lastGeneratedAtProperty, DateTime.MinValue);

                CalculateDefaultsForTemplatedValues(template);

                LoadProperty(_artefactPropertiesProperty, DataPortal.CreateChild<ArtefactPropertyEdits>(this, template));
            }

            await BusinessRules.CheckRulesAsync();
        }

        private void CalculateDefaultsForTemplatedValues(ArtefactTemplateEdit template)
        {
            string tmp;
            var tokenDictionary = new Dictionary<string, string>(5);

            // must be unique as it maps to the output file name
            tokenDictionary.Add("dataStructureName", DataStructureName);
            tmp= Tokeniser.Replace(template.ArtefactNameTemplate, tokenDictionary);
            tokenDictionary.Add("artefactName", tmp); // allow artefactName to be used in later templates
            LoadProperty(_artefactNameProperty, tmp);

            LoadProperty(_artefactSummaryProperty, Tokeniser.Replace(template.ArtefactSummaryTemplate, tokenDictionary));
        }

        [Fetch]
        private async Task DataPortal_Fetch(Criteria criteria,
            [Inject] IArtefactRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));

            var data = await repository.FetchAsync(criteria.ArtefactId);
            await LoadObjectAsync(data);
        }

        private async Task LoadObjectAsync(ArtefactDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactIdProperty, data.ArtefactId);
                LoadProperty(_designVersionIdProperty, data.DesignVersionId);
                LoadProperty(_artefactNameProperty, data.ArtefactName);
                LoadProperty(_artefactTypeProperty, data.ArtefactType);
                LoadProperty(_parentArtefactNameProperty, data.ParentArtefactName);
                LoadProperty(_parentArtefactIdProperty, data.ParentArtefactId);
                LoadProperty(_artefactTemplateIdProperty, data.ArtefactTemplateId);
                LoadProperty(_artefactTemplateNameProperty, data.ArtefactTemplateName);
                LoadProperty(_dataStructureIdProperty, data.DataStructureId);
                LoadProperty(_dataStructureNameProperty, data.DataStructureName);
                LoadProperty(_artefactSummaryProperty, data.ArtefactSummary);
                LoadProperty(_artefactDetailsProperty, data.ArtefactDetails);
                LoadProperty(_outputNamingTemplateProperty, data.OutputNamingTemplate);
                LoadProperty(_generationBehaviourProperty, data.GenerationBehaviour);
                LoadProperty(_lastGeneratedAtProperty, data.LastGeneratedAt);
                LoadProperty(_sequenceProperty, data.Sequence);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);

                // load child objects
                var artefactPropertyEdits = await DataPortal.FetchChildAsync<ArtefactPropertyEdits>(data.ArtefactId);
                LoadProperty(_artefactPropertiesProperty, artefactPropertyEdits);
            }

            await BusinessRules.CheckRulesAsync();
        }

        [Insert]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_Insert([Inject] IArtefactRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));

            var data = LoadDTO();
            data = await repository.InsertAsync(data);
            LoadObjectChanges(data);

            // update child objects
            FieldManager.UpdateChildren(this);
        }

        [Update]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_Update([Inject] IArtefactRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));

            if (IsSelfDirty)
            {
                var data = LoadDTO();
                data = await repository.UpdateAsync(data);
                LoadObjectChanges(data);
            }

            // update child objects
            FieldManager.UpdateChildren(this);
        }

        private ArtefactDTO LoadDTO()
        {
            var data = new ArtefactDTO();

            data.ArtefactId = ReadProperty(_artefactIdProperty);
            data.DesignVersionId = ReadProperty(_designVersionIdProperty);
            data.ArtefactName = ReadProperty(_artefactNameProperty);
            data.ArtefactType = ReadProperty(_artefactTypeProperty);
            data.ParentArtefactId = ReadProperty(_parentArtefactIdProperty);
            data.ArtefactTemplateId = ReadProperty(_artefactTemplateIdProperty);
            data.DataStructureId = ReadProperty(_dataStructureIdProperty);
            data.ArtefactSummary = ReadProperty(_artefactSummaryProperty);
            data.ArtefactDetails = ReadProperty(_artefactDetailsProperty);
            data.OutputNamingTemplate = ReadProperty(_outputNamingTemplateProperty);
            data.GenerationBehaviour = ReadProperty(_generationBehaviourProperty);
            data.OutputNamingTemplate = ReadProperty(_outputNamingTemplateProperty);
            data.LastGeneratedAt = ReadProperty(_lastGeneratedAtProperty);
            data.Sequence = ReadProperty(_sequenceProperty);
            data.CreatedAt = ReadProperty(_createdAtProperty);
            data.CreatedBy = ReadProperty(_createdByProperty);
            data.UpdatedAt = ReadProperty(_updatedAtProperty);
            data.UpdatedBy = ReadProperty(_updatedByProperty);

            return data;
        }

        private void LoadObjectChanges(ArtefactDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactIdProperty, data.ArtefactId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        [Delete]
        private async Task DataPortal_Delete(Criteria criteria,
            [Inject] IArtefactRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));

            await repository.DeleteAsync(criteria.ArtefactId);
        }

        #endregion
    }
}
