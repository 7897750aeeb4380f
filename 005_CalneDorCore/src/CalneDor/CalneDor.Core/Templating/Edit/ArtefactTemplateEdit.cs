/*
 * A CSLA editable business object describing a template for generating code and other artefacts:
 * its code, names, template paths, language, naming templates, output settings, flags and audit
 * fields, plus two child collections of properties and helpers. Instances come only from the
 * static async factories, which go through DataPortal to the attributed Create, Fetch, Insert,
 * Update and Delete methods. Those methods use an injected IArtefactTemplateRepository and
 * exchange data as ArtefactTemplateDTO. The data-annotation attributes on the properties supply
 * the validation rules, and object-level authorisation limits each operation to the "Users" role.
 * Insert and Update write this object first and then its children, inside one transaction.
 */
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Templating.DataAccess;
using CalneDor.Validation.Core;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Threading.Tasks;
using System.Transactions;

namespace CalneDor.Core.Templating
{
    /// <summary>
    /// Template  used for the generation of code and other artefacts.
    /// </summary>
    [Serializable]
    public class ArtefactTemplateEdit : BusinessBase<ArtefactTemplateEdit>
    {



        #region Properties and Backing Fields

        #region ArtefactTemplateId 

        /// <summary>
        /// The template id has no setter. It is filled only by LoadProperty during fetch or from
        /// the repository's insert result, so a new object keeps the int default 0 until it is
        /// inserted.
        /// </summary>
        private static readonly PropertyInfo<int> _artefactTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateId));

        public int ArtefactTemplateId
        {
            get { return GetProperty(_artefactTemplateIdProperty); }
        }

        #endregion //ArtefactTemplateId

        #region ArtefactTemplateCode 

        /// <summary>
        /// The extension class uses this code in the header of validation failure messages.
        /// </summary>
        private static readonly PropertyInfo<string> _artefactTemplateCodeProperty = RegisterProperty<string>(nameof(ArtefactTemplateCode));

        /// <summary>
        ///  The Unique Code for the Artefact Template, used as a unique identifier for programmatic use.
        /// </summary>
        [Required]
        [MaxLength(100)]
        [CharacterSet("TemplateCode")]
        public string ArtefactTemplateCode
        {
            get => GetProperty(_artefactTemplateCodeProperty);
            // SetProperty runs authorisation and rule checks and marks the object dirty. The
            // data-access methods below use LoadProperty instead, so nothing they load makes the
            // object dirty.
            set => SetProperty(_artefactTemplateCodeProperty, value);
        }

        #endregion //ArtefactTemplateCode

        #region ArtefactTemplateName 

        private static readonly PropertyInfo<string> _artefactTemplateNameProperty = RegisterProperty<string>(nameof(ArtefactTemplateName));

        /// <summary>
        ///  Display Name of the Gneration Artefact Template.
        /// </summary>
        [Required]
        [MaxLength(100)]
        [CharacterSet("LatinFreeText")]
        public string ArtefactTemplateName
        {
            get => GetProperty(_artefactTemplateNameProperty);
            set => SetProperty(_artefactTemplateNameProperty, value);
        }

        #endregion //ArtefactTemplateName

        #region ArtefactTemplateDescription 

        private static readonly PropertyInfo<string> _artefactTemplateDescriptionProperty = RegisterProperty<string>(nameof(ArtefactTemplateDescription));

        /// <summary>
        ///  Description of the Code Generation Artefact Template Name
        /// </summary>
        [Required]
        [MaxLength(250)]
        [CharacterSet("LatinFreeTextMultiLine")]
        public string ArtefactTemplateDescription
        {
            get => GetProperty(_artefactTemplateDescriptionProperty);
            set => SetProperty(_artefactTemplateDescriptionProperty, value);
        }

        #endregion //ArtefactTemplateDescription

        #region ArtefactType 

        /// <summary>
        /// No validation attribute applies here, so an unset value stays at the enum's default.
        /// </summary>
        private static readonly PropertyInfo<ArtefactTypes> _artefactTypeProperty = RegisterProperty<ArtefactTypes>(nameof(ArtefactType));

        /// <summary>
        /// The Type of the Artefact.
        /// </summary>
        public ArtefactTypes ArtefactType
        {
            get => GetProperty(_artefactTypeProperty);
            set => SetProperty(_artefactTypeProperty, value);
        }

        #endregion //ArtefactType

        #region CodeGenTemplateSourceId 

        /// <summary>
        /// This property has no validation attributes, so 0 or any other int is accepted.
        /// </summary>
        private static readonly PropertyInfo<int> _codeGenTemplateSourceIdProperty = RegisterProperty<int>(nameof(CodeGenTemplateSourceId));

        /// <summary>
        /// The Source of the Artefact Templates.
        /// </summary>
        public int CodeGenTemplateSourceId
        {
            get => GetProperty(_codeGenTemplateSourceIdProperty);
            set => SetProperty(_codeGenTemplateSourceIdProperty, value);
        }

        #endregion //CodeGenTemplateSourceId 

        #region RequiresDataStructure 

        private static readonly PropertyInfo<bool> _requiresDataStructureProperty = RegisterProperty<bool>(nameof(RequiresDataStructure));

        /// <summary>
        /// Whether Artefact code generators require a Data Structure to generate. 
        /// </summary>
        public bool RequiresDataStructure
        {
            get => GetProperty(_requiresDataStructureProperty);
            set => SetProperty(_requiresDataStructureProperty, value);
        }

        #endregion //RequiresDataStructure 

        #region GenerationTemplatePath

        /// <summary>
        /// Required, so an empty path leaves the object invalid and unable to save.
        /// </summary>
        private static readonly PropertyInfo<string> _generationTemplatePathProperty = RegisterProperty<string>(nameof(GenerationTemplatePath));

        /// <summary>
        /// The location of the Generation Template.
        /// </summary>
        [Required]
        [MaxLength(1000)]
        [CharacterSet("FullFilePath")]
        public string GenerationTemplatePath
        {
            get => GetProperty(_generationTemplatePathProperty);
            set => SetProperty(_generationTemplatePathProperty, value);
        }

        #endregion //GenerationTemplatePath

        #region DocumentationTemplatePath

        /// <summary>
        /// This path is optional: it has MaxLength and CharacterSet but no Required, so null is
        /// accepted.
        /// </summary>
        private static readonly PropertyInfo<string> _documentationTemplatePathProperty = RegisterProperty<string>(nameof(DocumentationTemplatePath));

        /// <summary>
        /// The location of the Generation Documentation Template.
        /// </summary>
        [MaxLength(1000)]
        [CharacterSet("FullFilePath")]
        public string DocumentationTemplatePath
        {
            get => GetProperty(_documentationTemplatePathProperty);
            set => SetProperty(_documentationTemplatePathProperty, value);
        }

        #endregion //DocumentationTemplatePath

        #region PrimaryGenerationLanguageCode 

        private static readonly PropertyInfo<string> _primaryGenerationLanguageCodeProperty = RegisterProperty<string>(nameof(PrimaryGenerationLanguageCode));

        /// <summary>
        /// The Code of the Language of the Artefact.
        /// </summary>
        [Required]
        [MaxLength(50)]
        [CharacterSet("LatinAlpha")]
        public string PrimaryGenerationLanguageCode
        {
            get => GetProperty(_primaryGenerationLanguageCodeProperty);
            set => SetProperty(_primaryGenerationLanguageCodeProperty, value);
        }

        #endregion //PrimaryGenerationLanguageCode

        #region ArtefactNameTemplate

        /// <summary>
        /// Optional, unlike OutputNamingTemplate below, which has the same length and character set
        /// but is Required.
        /// </summary>
        private static readonly PropertyInfo<string> _artefactNameTemplateProperty = RegisterProperty<string>(nameof(ArtefactNameTemplate));

        /// <summary>
        /// The Template used for the Artefact Name if and when generated.
        /// </summary>
        [MaxLength(1000)]
        [CharacterSet("NamingTemplate")]
        public string ArtefactNameTemplate
        {
            get => GetProperty(_artefactNameTemplateProperty);
            set => SetProperty(_artefactNameTemplateProperty, value);
        }

        #endregion //ArtefactNameTemplate

        #region ArtefactSummaryTemplate

        /// <summary>
        /// Required with a length limit but no CharacterSet, so any characters up to 500 are
        /// allowed.
        /// </summary>
        private static readonly PropertyInfo<string> _artefactSummaryTemplateProperty = RegisterProperty<string>(nameof(ArtefactSummaryTemplate));

        /// <summary>
        /// The Template used for the Artefact Summary.
        /// </summary>
        [Required]
        [MaxLength(500)]
        public string ArtefactSummaryTemplate
        {
            get => GetProperty(_artefactSummaryTemplateProperty);
            set => SetProperty(_artefactSummaryTemplateProperty, value);
        }

        #endregion //ArtefactSummaryTemplate

        #region OutputNamingTemplate 

        private static readonly PropertyInfo<string> _outputNamingTemplateProperty = RegisterProperty<string>(nameof(OutputNamingTemplate));

        /// <summary>
        /// The Naming Template for generated output.
        /// </summary>
        [Required]
        [MaxLength(1000)]
        [CharacterSet("NamingTemplate")]
        public string OutputNamingTemplate
        {
            get => GetProperty(_outputNamingTemplateProperty);
            set => SetProperty(_outputNamingTemplateProperty, value);
        }

        #endregion //OutputNamingTemplate 

        #region OutputEncoding 

        private static readonly PropertyInfo<OutputEncodings> _outputEncodingProperty = RegisterProperty<OutputEncodings>(nameof(OutputEncoding));

        /// <summary>
        /// The Output Character Encoding. 
        /// </summary>
        public OutputEncodings OutputEncoding
        {
            get => GetProperty(_outputEncodingProperty);
            set => SetProperty(_outputEncodingProperty, value);
        }

        #endregion //OutputEncoding 

        #region ArtefactTemplateCategoryId 

        /// <summary>
        /// No validation attributes; a new object starts with 0.
        /// </summary>
        private static readonly PropertyInfo<int> _artefactTemplateCategoryIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateCategoryId));

        public int ArtefactTemplateCategoryId
        {
            get => GetProperty(_artefactTemplateCategoryIdProperty);
            set => SetProperty(_artefactTemplateCategoryIdProperty, value);
        }

        #endregion //ArtefactTemplateCategoryId 

        #region IsActive 

        private static readonly PropertyInfo<bool> _isActiveProperty = RegisterProperty<bool>(nameof(IsActive));

        /// <summary>
        /// Whether the Template is currently Active.
        /// </summary>
        public bool IsActive
        {
            get => GetProperty(_isActiveProperty);
            set => SetProperty(_isActiveProperty, value);
        }

        #endregion //IsActive 

        #region IsEnabled 

        private static readonly PropertyInfo<bool> _isEnabledProperty = RegisterProperty<bool>(nameof(IsEnabled));

        /// <summary>
        /// Whether the Template is enabled for use.
        /// </summary>
        public bool IsEnabled
        {
            get => GetProperty(_isEnabledProperty);
            set => SetProperty(_isEnabledProperty, value);
        }

        #endregion //IsEnabled 

        #region Sequence 

        /// <summary>
        /// No attributes constrain the range, so negative and duplicate sequence values are
        /// accepted.
        /// </summary>
        private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(nameof(Sequence));

        /// <summary>
         /// Sequence of the Templates.
         /// </summary>
        public int Sequence
        {
            get => GetProperty(_sequenceProperty);
            set => SetProperty(_sequenceProperty, value);
        }
        #endregion

        #region CreatedAt

        /// <summary>
        /// CreatedAt has no setter. It is set when the object is created and replaced from the
        /// repository result after each insert or update.
        /// </summary>
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        /// <summary>
        /// Time of Creation.
        /// </summary>
        [Required]
        public DateTime CreatedAt
        {
            get => GetProperty(_createdAtProperty);
        }

        #endregion //Created 

        #region CreatedBy

        /// <summary>
        /// Required, and filled at creation from the current user's name. When there is no user
        /// identity, null is loaded and the new object fails this rule.
        /// </summary>
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
        /// <summary>
        /// Login Name of the user who first created the record.
        /// </summary>
        [Required]
        public string CreatedBy
        {
            get => GetProperty(_createdByProperty);
            set => SetProperty(_createdByProperty, value);
        }

        #endregion //CreatedBy 

        #region UpdatedAt

        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        /// <summary>
        /// Time of update.
        /// </summary>
        [Required]
        public DateTime UpdatedAt
        {
            // Read-only like CreatedAt; LoadObjectChanges refreshes it after saving.
            get => GetProperty(_updatedAtProperty);
        }

        #endregion //Updated 

        #region UpdatedBy

        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
        /// <summary>
        /// Login Name of the last user to update the record.
        /// </summary>
        [Required]
        public string UpdatedBy
        {
            get => GetProperty(_updatedByProperty);
            set => SetProperty(_updatedByProperty, value);
        }

        #endregion //UpdatedBy 

        #region PropertyEdits 

        /// <summary>
        /// The child list of template properties. It is registered under the public property name,
        /// filled by create or fetch, and saved through FieldManager.UpdateChildren.
        /// </summary>
        private static readonly PropertyInfo<ArtefactTemplatePropertyEdits> _propertyEditsProperty = RegisterProperty<ArtefactTemplatePropertyEdits>(nameof(ArtefactTemplateProperties));

        public ArtefactTemplatePropertyEdits ArtefactTemplateProperties
        {
            get => GetProperty(_propertyEditsProperty);
            set => SetProperty(_propertyEditsProperty, value);
        }

        #endregion //PropertyEdits 

        #region HelperEdits 

        /// <summary>
        /// The child list of helpers, handled the same way as the property list.
        /// </summary>
        private static readonly PropertyInfo<ArtefactTemplateHelperEdits> _helperEditsProperty = RegisterProperty<ArtefactTemplateHelperEdits>(nameof(ArtefactTemplateHelpers));

        public ArtefactTemplateHelperEdits ArtefactTemplateHelpers
        {
            get => GetProperty(_helperEditsProperty);
            set => SetProperty(_helperEditsProperty, value);
        }

        #endregion //HelperEdits 

        #endregion //Properties and Backing Fields

        #region Constructor
        /// <summary>
        /// The private constructor forces every instance to come through DataPortal and the factory
        /// methods.
        /// </summary>
        private ArtefactTemplateEdit() { }
        #endregion //Constructor

        #region Factory Methods

        /// <summary>
        /// DataPortal.CreateAsync runs the [Create] method below, which fills defaults and empty
        /// child lists.
        /// </summary>
        public static async Task<ArtefactTemplateEdit> NewArtefactTemplateAsync()
        {
            return await DataPortal.CreateAsync<ArtefactTemplateEdit>();
        }
        /// <summary>
        /// DataPortal.FetchAsync runs the [Fetch] method with a Criteria that carries the id.
        /// </summary>
        public static async Task<ArtefactTemplateEdit> GetArtefactTemplateAsync(int artefactTemplateId)
        {
            return await DataPortal.FetchAsync<ArtefactTemplateEdit>(new Criteria(artefactTemplateId));
        }

        /// <summary>
        /// Deletes by id straight away through the [Delete] method; no instance needs to be loaded
        /// first.
        /// </summary>
        public static async Task DeleteArtefactTemplateAsync(int artefactTemplateId)
        {
            await DataPortal.DeleteAsync<ArtefactTemplateEdit>(new Criteria(artefactTemplateId));
        }

        #endregion //Factory Methods

        #region Authorisation Rules

        /// <summary>
        /// Add Object-Level Authorization Rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            // The base call registers the data-annotation attributes as rules, so removing it
            // would drop all property validation. No further rules are added here.
            base.AddBusinessRules();
        }

        /// <summary>
        /// CSLA calls this static method by convention to register per-type rules; the attribute
        /// only hides it from editor completion.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            // All four actions require the "Users" role, so a principal without that role cannot
            // create, fetch, save or delete a template.
            BusinessRules.AddRule(typeof(ArtefactTemplateEdit), new IsInRole(AuthorizationActions.CreateObject, "Users"));
            BusinessRules.AddRule(typeof(ArtefactTemplateEdit), new IsInRole(AuthorizationActions.EditObject, "Users"));
            BusinessRules.AddRule(typeof(ArtefactTemplateEdit), new IsInRole(AuthorizationActions.GetObject, "Users"));
            BusinessRules.AddRule(typeof(ArtefactTemplateEdit), new IsInRole(AuthorizationActions.DeleteObject, "Users"));
        }
        #endregion //Authorisation Rules

        #region Data Access
        /// <summary>
        /// RunLocal makes creation run where it is called instead of crossing the data portal.
        /// Creation only sets defaults and never uses the repository.
        /// </summary>
        [Create]
        [RunLocal]
        private async Task DataPortal_CreateAsync([Inject] IArtefactTemplateRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            // BypassPropertyChecks stops rule checks and dirty marking while the defaults load;
            // the rules run once at the end instead.
            using (BypassPropertyChecks)
            {
                // Both audit names come from the current principal and become null when there is
                // no user or identity.
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                // DateTime.Now is read twice, so CreatedAt and UpdatedAt can differ by a few
                // ticks.
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);

                // SensibleDefaults
                LoadProperty(_isActiveProperty, true);
                LoadProperty(_isEnabledProperty, true);

                // Both child lists start out empty but non-null, so the validation extensions and
                // UpdateChildren always have a collection to work on.
                var property = await DataPortal.CreateAsync<ArtefactTemplatePropertyEdits>();
                LoadProperty(_propertyEditsProperty, property);
                var helper = await DataPortal.CreateAsync<ArtefactTemplateHelperEdits>();
                LoadProperty(_helperEditsProperty, helper);
            }

            // Rules are checked after the bypass ends. A new object is therefore invalid from the
            // start, because its Required text fields are still empty.
            BusinessRules.CheckRules();
        }

        [Fetch]
        private async Task DataPortal_FetchAsync(Criteria criteria, [Inject] IArtefactTemplateRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            // The criteria's id selects the row. The returned DTO goes to LoadObjectAsync, which
            // also loads the children.
            var data = await repository.FetchAsync(criteria.ArtefactTemplateId);
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Copies every scalar from the DTO without rule checks, then fetches both child lists by
        /// the same template id, and finally runs all rules.
        /// </summary>
        private async Task LoadObjectAsync(ArtefactTemplateDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactTemplateIdProperty, data.ArtefactTemplateId);
                LoadProperty(_artefactTemplateCodeProperty, data.ArtefactTemplateCode);
                LoadProperty(_artefactTemplateNameProperty, data.ArtefactTemplateName);
                LoadProperty(_artefactTemplateDescriptionProperty, data.ArtefactTemplateDescription);
                LoadProperty(_artefactTypeProperty, data.ArtefactType);
                LoadProperty(_codeGenTemplateSourceIdProperty, data.CodeGenTemplateSourceId);
                LoadProperty(_requiresDataStructureProperty, data.RequiresDataStructure);
                LoadProperty(_generationTemplatePathProperty, data.GenerationTemplatePath);
                LoadProperty(_documentationTemplatePathProperty, data.DocumentationTemplatePath);
                LoadProperty(_primaryGenerationLanguageCodeProperty, data.PrimaryGenerationLanguageCode);
                LoadProperty(_artefactNameTemplateProperty, data.ArtefactNameTemplate);
                LoadProperty(_artefactSummaryTemplateProperty, data.ArtefactSummaryTemplate);
                LoadProperty(_outputNamingTemplateProperty, data.OutputNamingTemplate);
                LoadProperty(_outputEncodingProperty, data.OutputEncoding);
                LoadProperty(_artefactTemplateCategoryIdProperty, data.ArtefactTemplateCategoryId);
                LoadProperty(_isActiveProperty, data.IsActive);
                LoadProperty(_isEnabledProperty, data.IsEnabled);
                LoadProperty(_sequenceProperty, data.Sequence);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);

                // The child lists are fetched by the DTO's id, so a template's children follow the
                // parent id the repository returned.
                var property = await DataPortal.FetchChildAsync<ArtefactTemplatePropertyEdits>(data.ArtefactTemplateId);
                LoadProperty(_propertyEditsProperty, property);
                var helper = await DataPortal.FetchChildAsync<ArtefactTemplateHelperEdits>(data.ArtefactTemplateId);
                LoadProperty(_helperEditsProperty, helper);
            }
            // Running the rules after loading marks stored data that breaks the current
            // attributes, such as an overlong name, as invalid.
            BusinessRules.CheckRules();
        }

        /// <summary>
        /// The TransactionScope flows across awaits, so the repository insert and all child saves
        /// commit or roll back together at ReadCommitted isolation.
        /// </summary>
        [Insert]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_InsertAsync([Inject] IArtefactTemplateRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            // Map the Business Object to the DataTransfer Object
            var data = LoadDTO();

            // Insert the Data, Update the Data to the Current Objects
            data = await repository.InsertAsync(data);
            // Only the id and the two timestamps come back from the repository result; every other
            // property keeps the value that was sent.
            LoadObjectChanges(data);

            // Each child's update gets this object, and it runs after LoadObjectChanges so the
            // children see the newly assigned ArtefactTemplateId.
            FieldManager.UpdateChildren(this);
        }

        [Update]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_UpdateAsync([Inject] IArtefactTemplateRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            // The repository update runs only when this object's own fields changed. When only the
            // children changed, it is skipped and just UpdateChildren runs.
            if (IsSelfDirty)
            {
                // Map the Business Object to the DataTransfer Object
                var data = LoadDTO();

                // Update the Data, Update the Data to the Current Objects
                data = await repository.UpdateAsync(data);
                LoadObjectChanges(data);
            }

            // UpdateChildren runs either way, so changes made only to child items are still saved
            // inside the same transaction.
            FieldManager.UpdateChildren(this);
        }
        /// <summary>
        /// Builds the DTO from every scalar field with ReadProperty, which skips authorisation
        /// checks. The child collections are not part of the DTO.
        /// </summary>
        private ArtefactTemplateDTO LoadDTO()
        {
            var data = new ArtefactTemplateDTO()
            {
                ArtefactTemplateId = ReadProperty(_artefactTemplateIdProperty),
                ArtefactTemplateCode = ReadProperty(_artefactTemplateCodeProperty),
                ArtefactTemplateName = ReadProperty(_artefactTemplateNameProperty),
                ArtefactTemplateDescription = ReadProperty(_artefactTemplateDescriptionProperty),
                ArtefactType = ReadProperty(_artefactTypeProperty),
                CodeGenTemplateSourceId = ReadProperty(_codeGenTemplateSourceIdProperty),
                RequiresDataStructure = ReadProperty(_requiresDataStructureProperty),
                GenerationTemplatePath = ReadProperty(_generationTemplatePathProperty),
                DocumentationTemplatePath = ReadProperty(_documentationTemplatePathProperty),
                PrimaryGenerationLanguageCode = ReadProperty(_primaryGenerationLanguageCodeProperty),
                ArtefactNameTemplate = ReadProperty(_artefactNameTemplateProperty),
                ArtefactSummaryTemplate = ReadProperty(_artefactSummaryTemplateProperty),
                OutputNamingTemplate = ReadProperty(_outputNamingTemplateProperty),
                OutputEncoding = ReadProperty(_outputEncodingProperty),
                ArtefactTemplateCategoryId = ReadProperty(_artefactTemplateCategoryIdProperty),
                IsActive = ReadProperty(_isActiveProperty),
                IsEnabled = ReadProperty(_isEnabledProperty),
                Sequence = ReadProperty(_sequenceProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty)
            };
            return data;
        }

        /// <summary>
        /// After a save this takes back the values the repository assigns: the id on insert, and
        /// the timestamps. The loads bypass checks, so they neither re-run rules nor mark the
        /// object dirty.
        /// </summary>
        private void LoadObjectChanges(ArtefactTemplateDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactTemplateIdProperty, data.ArtefactTemplateId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// Runs for the static delete factory and removes the row through the repository by the
        /// criteria's id.
        /// </summary>
        [Delete]
        private async Task DataPortal_DeleteAsync(Criteria criteria, [Inject] IArtefactTemplateRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }
            await repository.DeleteAsync(criteria.ArtefactTemplateId);
        }


        #endregion //Data Access

        #region Criteria

        /// <summary>
        /// Criteria for fetching and deleting an ArtefactTemplate object.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            /// <summary>
            /// A serialisable criteria object, so the id can cross the data portal to the fetch and
            /// delete methods.
            /// </summary>
            public Criteria(int artefactTemplateId) 
            {
                ArtefactTemplateId = artefactTemplateId; 
            }

            #region ArtefactTemplateId

            private static readonly PropertyInfo<int> _artefactTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateId));
            public int ArtefactTemplateId
            {
                get => ReadProperty(_artefactTemplateIdProperty);
                // The private setter goes through LoadProperty, so the id can only be set by the
                // constructor.
                private set => LoadProperty(_artefactTemplateIdProperty, value);
            }

            #endregion //ArtefactTemplateId

        }
        #endregion //Criteria
    }
}
