using System;
using System.Threading.Tasks;

using CalneDor.Core.Design.Rules.CustomProperties;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Core.Templating;

using Csla;

namespace CalneDor.Core.Design {

    /// <summary>
    /// This is the editable ArtefactPropertyEdit business object.
    /// </summary>
    /// <remarks>
    /// This is a generated <see cref="ArtefactPropertyEdit"/> business object.
    /// This class is an item of <see cref="ArtefactPropertyEdits"/> collection.
    /// </remarks>
    [Serializable]
    public class ArtefactPropertyEdit : BusinessBase<ArtefactPropertyEdit>
    {
        #region Business Properties and Methods

        // Property initializations are at the end of this file
        #region PropertyMethods

            /// <summary>
            /// Gets the Artefact Property Id.
            /// </summary>
            /// <value>The Artefact Property Id.</value>
            public int ArtefactPropertyId
            {
                get { return GetProperty(ArtefactPropertyIdProperty); }
            }

            /// <summary>
            /// Gets the Artefact Id.
            /// </summary>
            /// <value>The Artefact Id.</value>
            public int ArtefactId
            {
                get { return GetProperty(ArtefactIdProperty); }
            }

            /// <summary>
            /// Gets the Artefact Template Property Id.
            /// </summary>
            /// <value>The Artefact Template Property Id.</value>
            public int ArtefactTemplatePropertyId
            {
                get { return GetProperty(ArtefactTemplatePropertyIdProperty); }
            }

            /// <summary>
            /// Gets the Artefact Property Name.
            /// </summary>
            /// <value>The Artefact Property Name.</value>
            public string ArtefactPropertyName
            {
                get { return GetProperty(ArtefactPropertyNameProperty); }
            }

            /// <summary>
            /// Gets the Artefact Property Friendly Name.
            /// </summary>
            /// <value>The Artefact Property Friendly Name.</value>
            public string ArtefactPropertyFriendlyName
            {
                get { return GetProperty(ArtefactPropertyFriendlyNameProperty); }
            }

            /// <summary>
            /// Gets the Artefact Property Description.
            /// </summary>
            /// <value>The Artefact Property Description.</value>
            public string ArtefactPropertyDescription
            {
                get { return GetProperty(ArtefactPropertyDescriptionProperty); }
            }

            /// <summary>
            /// Gets the Validation Rules XML.
            /// </summary>
            /// <value>The Validation Rules XML.</value>
            public string ValidationRulesXML
            {
                get { return GetProperty(ValidationRulesXMLProperty); }
            }

            /// <summary>
            /// Gets the Artefact Property Editor Type.
            /// </summary>
            /// <value>The Artefact Property Editor Type.</value>
            public ArtefactPropertyEditorTypes ArtefactPropertyEditorType
            {
                get { return GetProperty(ArtefactPropertyEditorTypeProperty); }
            }

            /// <summary>
            /// Gets or sets the Artefact Property Value.
            /// </summary>
            /// <value>The Artefact Property Value.</value>
            public string ArtefactPropertyValue
            {
                get { return GetProperty(ArtefactPropertyValueProperty); }
                set { SetProperty(ArtefactPropertyValueProperty, value); }
            }

            /// <summary>
            /// Gets the Created At value
            /// </summary>
            /// <value>The Created At.</value>
            [System.ComponentModel.DataAnnotations.Required]
            public DateTime CreatedAt
            {
                get { return GetProperty(CreatedAtProperty); }
            }

            /// <summary>
            /// Gets or sets the Created By value
            /// </summary>
            /// <value>The Created By.</value>
            [System.ComponentModel.DataAnnotations.Required]
            public string CreatedBy
            {
                get { return GetProperty(CreatedByProperty); }
                set { SetProperty(CreatedByProperty, value); }
            }

            /// <summary>
            /// Gets the Updated At value
            /// </summary>
            /// <value>The Updated At.</value>
            [System.ComponentModel.DataAnnotations.Required]
            public DateTime UpdatedAt
            {
                get { return GetProperty(UpdatedAtProperty); }
            }

            /// <summary>
            /// Gets or sets the Updated By value
            /// </summary>
            /// <value>The Updated By.</value>
            [System.ComponentModel.DataAnnotations.Required]
            public string UpdatedBy
            {
                get { return GetProperty(UpdatedByProperty); }
                set { SetProperty(UpdatedByProperty, value); }
            }

        #endregion

        #endregion

        #region Factory Methods

        /// <summary>
        /// Private constructor; instances are created through the data portal.
        /// </summary>
        private ArtefactPropertyEdit() { 
            // Prevent direct creation
        }
        #endregion

        #region Validation Rules

        /// <summary>
        /// Add object-specific rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            BusinessRules.AddRule(new PropertyValueRequiredRule(ArtefactPropertyValueProperty, ValidationRulesXMLProperty));
            BusinessRules.AddRule(new PropertyValueNoTrailingSlashRule(ArtefactPropertyValueProperty, ValidationRulesXMLProperty));
        }
        #endregion

        #region Authorization Rules
        /// <summary>
        /// Add the Authorization Rules using the 
        /// AuthorizationRules.AllowGet, AuthorizationRules.AllowSet and
        /// AuthorizationRules.AllowEdit methods. 
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
        }
        #endregion

        #region Data Access

        /// <summary>
        /// Creates a new object in the database.
        /// </summary>
        [CreateChild]
        private void DataPortal_Create(ArtefactEdit parent, ArtefactTemplatePropertyEdit propertyTemplate)
        {

            using (BypassPropertyChecks)
            {
                LoadProperty(CreatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(UpdatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(CreatedAtProperty, DateTime.Now);
                LoadProperty(UpdatedAtProperty, DateTime.Now);

                LoadProperty(ArtefactTemplatePropertyIdProperty, propertyTemplate.ArtefactTemplatePropertyId);
                LoadProperty(ArtefactPropertyNameProperty, propertyTemplate.PropertyName);
                LoadProperty(ArtefactPropertyFriendlyNameProperty, propertyTemplate.PropertyFriendlyName);
                LoadProperty(ArtefactPropertyDescriptionProperty, propertyTemplate.PropertyDecription);
                LoadProperty(ValidationRulesXMLProperty, propertyTemplate.ValidationRulesXML);
                LoadProperty(ArtefactPropertyEditorTypeProperty, propertyTemplate.ArtefactPropertyEditorType);
                CalculateDefaultsForTemplatedValues(parent, propertyTemplate);
            }
            BusinessRules.CheckRules();
        }
        
        private void CalculateDefaultsForTemplatedValues(ArtefactEdit parent, ArtefactTemplatePropertyEdit propertyTemplate)
        {
            var TemplateTokenValues = new System.Collections.Generic.Dictionary<string, string>(5)
            {
                { "artefactName", parent.ArtefactName },
                { "dataStructureName", parent.DataStructureName },
            };
            LoadProperty(ArtefactPropertyValueProperty, Tokeniser.Replace(propertyTemplate.DefaultValueTemplate, TemplateTokenValues));
        }

        /// <summary>
        /// Loads a <see cref="ArtefactPropertyEdit" /> object from the database, based on given criteria.
        /// </summary>
        /// <param name="data">The Artefact Property data.</param>
        [FetchChild]
        private async Task DataPortal_FetchChild(ArtefactPropertyDTO data, [Inject] IArtefactPropertyRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            await LoadObjectAsync(data);
        }

        private Task LoadObjectAsync(ArtefactPropertyDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(ArtefactPropertyIdProperty, data.ArtefactPropertyId);
                LoadProperty(ArtefactIdProperty, data.ArtefactId);
                LoadProperty(ArtefactTemplatePropertyIdProperty, data.ArtefactTemplatePropertyId);
                LoadProperty(ArtefactPropertyNameProperty, data.ArtefactPropertyName);
                LoadProperty(ArtefactPropertyFriendlyNameProperty, data.ArtefactPropertyFriendlyName);
                LoadProperty(ArtefactPropertyDescriptionProperty, data.ArtefactPropertyDescription);
                LoadProperty(ValidationRulesXMLProperty, data.ValidationRulesXML);
                LoadProperty(ArtefactPropertyEditorTypeProperty, data.ArtefactPropertyEditorType);
                LoadProperty(ArtefactPropertyValueProperty, data.ArtefactPropertyValue);
                LoadProperty(CreatedAtProperty, data.CreatedAt);
                LoadProperty(CreatedByProperty, data.CreatedBy);
                LoadProperty(UpdatedAtProperty, data.UpdatedAt);
                LoadProperty(UpdatedByProperty, data.UpdatedBy);
            }
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Inserts a new <see cref="ArtefactPropertyEdit"/> object in the database.
        /// </summary>
        /// <param name="parent">The parent object.</param>
        [InsertChild]
        private void DataPortal_Insert(ArtefactEdit parent, [Inject] IArtefactPropertyRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            LoadProperty(ArtefactIdProperty, parent.ArtefactId);

            var data = LoadDTO();
            data = repository.Insert(data);
            LoadObjectChanges(data);
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Updates in the database all changes made to the <see cref="ArtefactPropertyEdit"/> object.
        /// </summary>
        [UpdateChild]
        private void DataPortal_Update(ArtefactEdit parent, [Inject] IArtefactPropertyRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            if (IsSelfDirty)
            {
                var dto = LoadDTO();
                dto = repository.Update(dto);
                LoadObjectChanges(dto);
            }
            FieldManager.UpdateChildren(this);
        }


        private ArtefactPropertyDTO LoadDTO()
        {
            return new ArtefactPropertyDTO
            {
                ArtefactPropertyId = ReadProperty(ArtefactPropertyIdProperty),
                ArtefactId = ReadProperty(ArtefactIdProperty),
                ArtefactTemplatePropertyId = ReadProperty(ArtefactTemplatePropertyIdProperty),
                ArtefactPropertyValue = ReadProperty(ArtefactPropertyValueProperty),
                CreatedAt = ReadProperty(CreatedAtProperty),
                CreatedBy = ReadProperty(CreatedByProperty),
                UpdatedAt = ReadProperty(UpdatedAtProperty),
                UpdatedBy = ReadProperty(UpdatedByProperty),
            };
        }

        private void LoadObjectChanges(ArtefactPropertyDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(ArtefactPropertyIdProperty, data.ArtefactPropertyId);
                LoadProperty(CreatedAtProperty, data.CreatedAt);
                LoadProperty(UpdatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// Self deletes the <see cref="ArtefactPropertyEdit"/> object from the database.
        /// </summary>
        [DeleteSelfChild]
        private void DataPortal_DeleteSelf([Inject] IArtefactPropertyRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            int artefactPropertyId = ReadProperty(ArtefactPropertyIdProperty);
            repository.Delete(artefactPropertyId);

        }

        #endregion

        #region Property Initializations

        private static readonly PropertyInfo<int> ArtefactPropertyIdProperty = RegisterProperty<int>(nameof(ArtefactPropertyId));
        private static readonly PropertyInfo<int> ArtefactIdProperty = RegisterProperty<int>(nameof(ArtefactId));
        private static readonly PropertyInfo<int> ArtefactTemplatePropertyIdProperty = RegisterProperty<int>(nameof(ArtefactTemplatePropertyId));
        private static readonly PropertyInfo<string> ArtefactPropertyNameProperty = RegisterProperty<string>(nameof(ArtefactPropertyName));
        private static readonly PropertyInfo<string> ArtefactPropertyFriendlyNameProperty = RegisterProperty<string>(nameof(ArtefactPropertyFriendlyName));
        private static readonly PropertyInfo<string> ArtefactPropertyDescriptionProperty = RegisterProperty<string>(nameof(ArtefactPropertyDescription));
        private static readonly PropertyInfo<string> ValidationRulesXMLProperty = RegisterProperty<string>(nameof(ValidationRulesXML));
        private static readonly PropertyInfo<ArtefactPropertyEditorTypes> ArtefactPropertyEditorTypeProperty = RegisterProperty<ArtefactPropertyEditorTypes>(nameof(ArtefactPropertyEditorType));
        private static readonly PropertyInfo<string> ArtefactPropertyValueProperty = RegisterProperty<string>(nameof(ArtefactPropertyValue));
        private static readonly PropertyInfo<DateTime> CreatedAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        private static readonly PropertyInfo<string> CreatedByProperty = RegisterProperty<string>(nameof(CreatedBy));
        private static readonly PropertyInfo<DateTime> UpdatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        private static readonly PropertyInfo<string> UpdatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));

        #endregion

        #region Criteria

        /// <summary>
        /// Criteria holding the Artefact Property Id.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            public Criteria(int artefactPropertyId)
            {
                ArtefactPropertyId = artefactPropertyId;
            }

            public int ArtefactPropertyId
            {
                get { return ReadProperty(ArtefactPropertyIdProperty); }
                private set { LoadProperty(ArtefactPropertyIdProperty, value); }
            }

            private static readonly PropertyInfo<int> ArtefactPropertyIdProperty = RegisterProperty<int>(nameof(ArtefactPropertyId));
        }

        #endregion

    }
}
