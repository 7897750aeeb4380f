using CalneDor.Core.Design.Rules.CustomProperties;
using CalneDor.Core.Templating;
using CalneDor.Core.Templating.DataAccess;
using System;
using System.Threading.Tasks;
using Csla;

namespace CalneDor.Core.Design
{
    /// <summary>
    /// This is a generated base class of <see cref="ArtefactSetPropertyEdit"/> business object.
    /// </summary>
    /// <remarks>
    /// This class is child of <see cref="ArtefactSetPropertyEdits"/> collection.
    /// </remarks>
    [Serializable]
    public class ArtefactSetPropertyEdit : BusinessBase<ArtefactSetPropertyEdit>
    {
        #region Properties

        /// <summary>
        /// Gets the Artefact Set Property Id.
        /// </summary>
        /// <value>The Artefact Set Property Id.</value>
        public int ArtefactSetPropertyId
        {
            get { return GetProperty(ArtefactSetPropertyIdProperty); }
        }

        /// <summary>
        /// Gets the Property Name.
        /// </summary>
        /// <value>The Property Name.</value>
        public string PropertyName
        {
            get => GetProperty(PropertyNameProperty);
            private set => SetProperty(PropertyNameProperty, value);
        }

        /// <summary>
        /// Gets the Property Friendly Name.
        /// </summary>
        /// <value>The Property Friendly Name.</value>
        public string PropertyFriendlyName
        {
            get => GetProperty(PropertyFriendlyNameProperty);
            private set => SetProperty(PropertyFriendlyNameProperty, value);
        }

        /// <summary>
        /// Gets the Property Description.
        /// </summary>
        /// <value>The Property Description.</value>
        public string PropertyDescription
        {
            get => GetProperty(PropertyDescriptionProperty);
            private set => SetProperty(PropertyDescriptionProperty, value);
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
        /// Gets the Allowed Values XML.
        /// </summary>
        /// <value>The Allowed Values XML.</value>
        string AllowedValuesXML
        {
            get { return GetProperty(AllowedValuesXMLProperty); }
        }

        /// <summary>
        /// Gets the Artefact Set Property Editor Type.
        /// </summary>
        /// <value>The Artefact Set Property Editor Type.</value>
        public ArtefactSetPropertyEditorTypes ArtefactSetPropertyEditorType
        {
            get => GetProperty(ArtefactSetPropertyEditorTypeProperty);
            private set => SetProperty(ArtefactSetPropertyEditorTypeProperty, value);
        }

        /// <summary>
        /// Gets or sets the Property Value.
        /// </summary>
        /// <value>The Property Value.</value>
        public string PropertyValue
        {
            get { return GetProperty(PropertyValueProperty); }
            set { SetProperty(PropertyValueProperty, value); }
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

        #region Factory Methods

        /// <summary>
        /// Private constructor; instances are created through the data portal.
        /// </summary>
        private ArtefactSetPropertyEdit() { }

        #endregion

        #region Validation Rules

        /// <summary>
        /// Add object-specific rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            base.BusinessRules.AddRule(new PropertyValueRequiredRule(PropertyValueProperty, ValidationRulesXMLProperty));
            base.BusinessRules.AddRule(new PropertyValueNoTrailingSlashRule(PropertyValueProperty, ValidationRulesXMLProperty));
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

        #region Create

        /// <summary>
        /// Creates a new <see cref="ArtefactSetPropertyEdit"/> object from the given template property data.
        /// </summary>
        [CreateChild]
        private async Task DataPortal_CreateChildAsync(ArtefactSetTemplatePropertyDTO data)
        {
            await CreateObjectAsync(data);
        }

        /// <summary>
        /// Loads a <see cref="ArtefactSetPropertyEdit" /> object from the given DTO.
        /// </summary>
        /// <param name="data">The database data.</param>
        private Task CreateObjectAsync(ArtefactSetTemplatePropertyDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(ArtefactSetPropertyIdProperty, data.ArtefactSetTemplatePropertyId);
                LoadProperty(PropertyNameProperty, data.PropertyName);
                LoadProperty(PropertyFriendlyNameProperty, data.PropertyFriendlyName);
                LoadProperty(PropertyDescriptionProperty, data.PropertyDescription);
                LoadProperty(ValidationRulesXMLProperty, data.ValidationRulesXML);
                LoadProperty(AllowedValuesXMLProperty, data.AllowedValuesXML);
                LoadProperty(ArtefactSetPropertyEditorTypeProperty, data.ArtefactSetPropertyEditorType);
                LoadProperty(PropertyValueProperty, data.DefaultValueTemplate);
                LoadProperty(CreatedAtProperty, data.CreatedAt);
                LoadProperty(CreatedByProperty, data.CreatedBy);
                LoadProperty(UpdatedAtProperty, data.UpdatedAt);
                LoadProperty(UpdatedByProperty, data.UpdatedBy);
            }
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        #endregion

        #endregion

        #region Property Initializations

        private static readonly PropertyInfo<int> ArtefactSetPropertyIdProperty = RegisterProperty<int>(nameof(ArtefactSetPropertyId));
        private static readonly PropertyInfo<string> PropertyNameProperty = RegisterProperty<string>(nameof(PropertyName));
        private static readonly PropertyInfo<string> PropertyFriendlyNameProperty = RegisterProperty<string>(nameof(PropertyFriendlyName));
        private static readonly PropertyInfo<string> PropertyDescriptionProperty = RegisterProperty<string>(nameof(PropertyDescription));
        private static readonly PropertyInfo<string> ValidationRulesXMLProperty = RegisterProperty<string>(nameof(ValidationRulesXML));
        private static readonly PropertyInfo<string> AllowedValuesXMLProperty = RegisterProperty<string>(nameof(AllowedValuesXML));
        private static readonly PropertyInfo<ArtefactSetPropertyEditorTypes> ArtefactSetPropertyEditorTypeProperty = RegisterProperty<ArtefactSetPropertyEditorTypes>(nameof(ArtefactSetPropertyEditorType));
        private static readonly PropertyInfo<string> PropertyValueProperty = RegisterProperty<string>(nameof(PropertyValue));
        private static readonly PropertyInfo<DateTime> CreatedAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        private static readonly PropertyInfo<string> CreatedByProperty = RegisterProperty<string>(nameof(CreatedBy));
        private static readonly PropertyInfo<DateTime> UpdatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        private static readonly PropertyInfo<string> UpdatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));

        #endregion
    }
}
