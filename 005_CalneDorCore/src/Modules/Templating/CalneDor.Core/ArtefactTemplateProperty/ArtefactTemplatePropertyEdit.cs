using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Templating.DataAccess;
using CalneDor.Validation.Core;
using SmartDate = Csla.Core.SmartDate;

namespace CalneDor.Core.Templating
{
/// <summary>
/// ArtefactTemplatePropertyEdit (editable child object).<br />
/// This is a generated base class of <see cref="ArtefactTemplatePropertyEdit"/> business object.
/// </summary>
/// <remarks>
/// This class is a child object of <see cref="ArtefactTemplateEdit"/> editable child object.<br />
/// This class is child of <see cref="ArtefactTemplatePropertyEdits"/> collection.
/// </remarks>
[Serializable]
public class ArtefactTemplatePropertyEdit : BusinessBase<ArtefactTemplatePropertyEdit>
{
    #region Business Properties

    /// <summary>
    /// Maintains metadata about <see cref="ArtefactTemplatePropertyId"/> property.
    /// </summary>
    private static readonly PropertyInfo<int> _artefactTemplatePropertyIdProperty = RegisterProperty<int>(nameof(ArtefactTemplatePropertyId));
    /// <summary>
    /// ArtefactTemplatePropertyId (key property)<br />
    /// This is a generated base property.
    /// </summary>
    public int ArtefactTemplatePropertyId
    {
        get { return GetProperty(_artefactTemplatePropertyIdProperty); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="ArtefactTemplateId"/> property.
    /// </summary>
    private static readonly PropertyInfo<int> _artefactTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateId));
    /// <summary>
    /// ArtefactTemplateId<br />
    /// This is a generated base property.
    /// </summary>
    public int ArtefactTemplateId
    {
        get { return GetProperty(_artefactTemplateIdProperty); }
        set { SetProperty(_artefactTemplateIdProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="PropertyName"/> property.
    /// </summary>
    private static readonly PropertyInfo<string> _propertyNameProperty = RegisterProperty<string>(nameof(PropertyName));
    /// <summary>
    /// PropertyName<br />
    /// This is a generated base property.
    /// </summary>
    [Required]
    [MaxLength(100)]
    [CharacterSet("LatinFreeText")]
    public string PropertyName
    {
        get { return GetProperty(_propertyNameProperty); }
        set { SetProperty(_propertyNameProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="PropertyFriendlyName"/> property.
    /// </summary>
    private static readonly PropertyInfo<string> _propertyFriendlyNameProperty = RegisterProperty<string>(nameof(PropertyFriendlyName));
    /// <summary>
    /// PropertyFriendlyName<br />
    /// This is a generated base property.
    /// </summary>
    [Required]
    [MaxLength(150)]
    [CharacterSet("LatinFreeText")]
    public string PropertyFriendlyName
    {
        get { return GetProperty(_propertyFriendlyNameProperty); }
        set { SetProperty(_propertyFriendlyNameProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="PropertyDecription"/> property.
    /// </summary>
    private static readonly PropertyInfo<string> _propertyDecriptionProperty = RegisterProperty<string>(nameof(PropertyDecription));
    /// <summary>
    /// PropertyDecription<br />
    /// This is a generated base property.
    /// </summary>
    [Required]
    [MaxLength(250)]
    [CharacterSet("LatinFreeText")]
    public string PropertyDecription
    {
        get { return GetProperty(_propertyDecriptionProperty); }
        set { SetProperty(_propertyDecriptionProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="DefaultValueTemplate"/> property.
    /// </summary>
    private static readonly PropertyInfo<string> _defaultValueTemplateProperty = RegisterProperty<string>(nameof(DefaultValueTemplate));
    /// <summary>
    /// DefaultValueTemplate<br />
    /// This is a generated base property.
    /// </summary>
    public string DefaultValueTemplate
    {
        get { return GetProperty(_defaultValueTemplateProperty); }
        set { SetProperty(_defaultValueTemplateProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="ValidationRulesXML"/> property.
    /// </summary>
    private static readonly PropertyInfo<string> _validationRulesXMLProperty = RegisterProperty<string>(nameof(ValidationRulesXML));
    /// <summary>
    /// ValidationRulesXML<br />
    /// This is a generated base property.
    /// </summary>
    [Required]
    [CharacterSet("XMLFragment")]
    public string ValidationRulesXML
    {
        get { return GetProperty(_validationRulesXMLProperty); }
        set { SetProperty(_validationRulesXMLProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="AllowedValuesXML"/> property.
    /// </summary>
    private static readonly PropertyInfo<string> _allowedValuesXMLProperty = RegisterProperty<string>(nameof(AllowedValuesXML));
    /// <summary>
    /// AllowedValuesXML<br />
    /// This is a generated base property.
    /// </summary>
    [Required]
    [CharacterSet("XMLFragment")]
    public string AllowedValuesXML
    {
        get { return GetProperty(_allowedValuesXMLProperty); }
        set { SetProperty(_allowedValuesXMLProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="ArtefactPropertyEditorType"/> property.
    /// </summary>
    private static readonly PropertyInfo<ArtefactPropertyEditorTypes> _artefactPropertyEditorTypeProperty = RegisterProperty<ArtefactPropertyEditorTypes>(nameof(ArtefactPropertyEditorType));
    /// <summary>
    /// ArtefactPropertyEditorType<br />
    /// This is a generated base property.
    /// </summary>
    public ArtefactPropertyEditorTypes ArtefactPropertyEditorType
    {
        get { return GetProperty(_artefactPropertyEditorTypeProperty); }
        set { SetProperty(_artefactPropertyEditorTypeProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="Sequence"/> property.
    /// </summary>
    private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(nameof(Sequence));
    /// <summary>
    /// Sequence<br />
    /// This is a generated base property.
    /// </summary>
    public int Sequence
    {
        get { return GetProperty(_sequenceProperty); }
        set { SetProperty(_sequenceProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="IsActive"/> property.
    /// </summary>
    private static readonly PropertyInfo<bool> _isActiveProperty = RegisterProperty<bool>(nameof(IsActive));
    /// <summary>
    /// IsActive<br />
    /// This is a generated base property.
    /// </summary>
    public bool IsActive
    {
        get { return GetProperty(_isActiveProperty); }
        set { SetProperty(_isActiveProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="CreatedAt"/> property.
    /// </summary>
    private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
    /// <summary>
    /// CreatedAt<br />
    /// This is a generated base property.
    /// </summary>
    [Required]
    public DateTime CreatedAt
    {
        get { return GetProperty(_createdAtProperty); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="CreatedBy"/> property.
    /// </summary>
    private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
    /// <summary>
    /// CreatedBy<br />
    /// This is a generated base property.
    /// </summary>
    [Required]
    public string CreatedBy
    {
        get { return GetProperty(_createdByProperty); }
        set { SetProperty(_createdByProperty, value); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="UpdatedAt"/> property.
    /// </summary>
    private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
    /// <summary>
    /// UpdatedAt<br />
    /// This is a generated base property.
    /// </summary>
    [Required]
    public DateTime UpdatedAt
    {
        get { return GetProperty(_updatedAtProperty); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="UpdatedBy"/> property.
    /// </summary>
    private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
    /// <summary>
    /// UpdatedBy<br />
    /// This is a generated base property.
    /// </summary>
    [Required]
    public string UpdatedBy
    {
        get { return GetProperty(_updatedByProperty); }
        set { SetProperty(_updatedByProperty, value); }
    }

    #endregion

    #region Constructor

    private ArtefactTemplatePropertyEdit()
    {
        /* Required by child object */
    }

    protected override void AddBusinessRules()
    {
        base.AddBusinessRules();  // Required by editable child object.
    }

    /// <summary>
    /// Adds the object authorization rules.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
    }

    #endregion

    #region Data Access

    /// <summary>
    /// Create a new child object.
    /// </summary>
    /// <param name="repository">An instance of <see cref="IArtefactTemplatePropertyRepository"/>.</param>
    [CreateChild]
    private Task DataPortal_CreateAsync([Inject] IArtefactTemplatePropertyRepository repository)
    {
        if (repository == null)
        {
            throw new ArgumentNullException(nameof(repository));
        }

        using (BypassPropertyChecks)
        {
            LoadProperty(_createdByProperty, Csla.ApplicationContext.User?.Identity?.Name);
            LoadProperty(_updatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
            LoadProperty(_createdAtProperty, DateTime.Now);
            LoadProperty(_updatedAtProperty, DateTime.Now);
            LoadProperty(_isActiveProperty, true);
        }
        BusinessRules.CheckRules();
        
        return Task.CompletedTask;
    }

    /// <summary>
    /// Load a ArtefactTemplatePropertyEdit child object from the database.
    /// </summary>
    /// <param name="data">The <see cref="ArtefactTemplatePropertyDTO"/> object to be loaded to child object.</param>
    /// <param name="repository">An instance of <see cref="IArtefactTemplatePropertyRepository"/>.</param>
    [FetchChild]
    private async Task DataPortal_FetchChildAsync(ArtefactTemplatePropertyDTO data, [Inject] IArtefactTemplatePropertyRepository repository)
    {
        if (repository == null)
        {
            throw new ArgumentNullException(nameof(repository));
        }

        await LoadObjectAsync(data);
    }

    /// <summary>
    /// Loads child object from the supplied data transfer object (DTO).
    /// </summary>
    /// <param name="data">The data transfer object (DTO) - a ArtefactTemplatePropertyEdit.</param>
    private Task LoadObjectAsync(ArtefactTemplatePropertyDTO data)
    {
        using (BypassPropertyChecks)
        {
            LoadProperty(_artefactTemplatePropertyIdProperty, data.ArtefactTemplatePropertyId);
            LoadProperty(_artefactTemplateIdProperty, data.ArtefactTemplateId);
            LoadProperty(_propertyNameProperty, data.PropertyName);
            LoadProperty(_propertyFriendlyNameProperty, data.PropertyFriendlyName);
            LoadProperty(_propertyDecriptionProperty, data.PropertyDecription);
            LoadProperty(_defaultValueTemplateProperty, data.DefaultValueTemplate);
            LoadProperty(_validationRulesXMLProperty, data.ValidationRulesXML);
            LoadProperty(_allowedValuesXMLProperty, data.AllowedValuesXML);
            LoadProperty(_artefactPropertyEditorTypeProperty, data.ArtefactPropertyEditorType);
            LoadProperty(_sequenceProperty, data.Sequence);
            LoadProperty(_isActiveProperty, data.IsActive);
            LoadProperty(_createdAtProperty, data.CreatedAt);
            LoadProperty(_createdByProperty, data.CreatedBy);
            LoadProperty(_updatedAtProperty, data.UpdatedAt);
            LoadProperty(_updatedByProperty, data.UpdatedBy);
        }		

        BusinessRules.CheckRules();
        
        return Task.CompletedTask;
    }

    /// <summary>
    /// Inserts a new <see cref="ArtefactTemplatePropertyEdit"/> object in the database.
    /// </summary>
    [InsertChild]
    private void DataPortal_Insert(ArtefactTemplateEdit parent, [Inject] IArtefactTemplatePropertyRepository repository)
    {
        if (repository == null)
        {
            throw new ArgumentNullException(nameof(repository));
        }

        LoadProperty(_artefactTemplateIdProperty, parent.ArtefactTemplateId);
        var dto = LoadDTO();
        dto = repository.Insert(dto);
        LoadObjectChanges(dto);
        FieldManager.UpdateChildren(this);
    }

    /// <summary>
    /// Updates in the database all changes made to the <see cref="ArtefactTemplatePropertyEdit"/> object.
    /// </summary>
    [UpdateChild]
    private void DataPortal_Update(ArtefactTemplateEdit parent, [Inject] IArtefactTemplatePropertyRepository repository)
    {
        if (repository == null)
        {
            throw new ArgumentNullException(nameof(repository));
        }

        if(IsSelfDirty)
        {
            var dto = LoadDTO();
            dto = repository.Update(dto);
            LoadObjectChanges(dto);
        }
        FieldManager.UpdateChildren(this);
    }

    private ArtefactTemplatePropertyDTO LoadDTO()
    {
        return new ArtefactTemplatePropertyDTO
            {
                ArtefactTemplatePropertyId = ReadProperty(_artefactTemplatePropertyIdProperty),
                ArtefactTemplateId = ReadProperty(_artefactTemplateIdProperty),
                PropertyName = ReadProperty(_propertyNameProperty),
                PropertyFriendlyName = ReadProperty(_propertyFriendlyNameProperty),
                PropertyDecription = ReadProperty(_propertyDecriptionProperty),
                DefaultValueTemplate = ReadProperty(_defaultValueTemplateProperty),
                ValidationRulesXML = ReadProperty(_validationRulesXMLProperty),
                AllowedValuesXML = ReadProperty(_allowedValuesXMLProperty),
                ArtefactPropertyEditorType = ReadProperty(_artefactPropertyEditorTypeProperty),
                Sequence = ReadProperty(_sequenceProperty),
                IsActive = ReadProperty(_isActiveProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty),
            };
    }

    private void LoadObjectChanges(ArtefactTemplatePropertyDTO data)
    {
        using (BypassPropertyChecks)
        {
            LoadProperty(_artefactTemplatePropertyIdProperty, data.ArtefactTemplatePropertyId);
            LoadProperty(_createdAtProperty, data.CreatedAt);
            LoadProperty(_updatedAtProperty, data.UpdatedAt);
        }
    }

    #endregion

    #region Nested Criteria class

    /// <summary>
    /// Criteria object that can be used for child fetch authorisation.  See RegisterProperty
    /// for more information on how to associate the corresponding properties.
    /// </summary>
    [Serializable]
    private class Criteria : CriteriaBase<Criteria>
    {        
        /// <summary>
        /// Maintains metadata about <see cref="ArtefactTemplateId"/> property.
        /// </summary>
        private static readonly PropertyInfo<int> _artefactTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateId));
        /// <summary>
        /// ArtefactTemplateId
        /// </summary>
        public int ArtefactTemplateId
        {
            get { return ReadProperty(_artefactTemplateIdProperty); }
            private set { LoadProperty(_artefactTemplateIdProperty, value); }
        }

        public Criteria(int artefactTemplateId)
        {
            ArtefactTemplateId = artefactTemplateId;
        }
    }

    #endregion
}
}
