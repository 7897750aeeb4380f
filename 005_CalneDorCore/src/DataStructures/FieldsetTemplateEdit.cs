using Csla;
using CalneDor.Core.Design;
using CalneDor.Core.Design.Rules;
using CalneDor.Validation.Core;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using FieldsetTemplateDTO = CalneDor.Core.Templating.DataStructures.DataAccess.FieldsetTemplateDTO;

namespace CalneDor.Core.Templating.DataStructures
{
    /// <summary>
    /// Business object representing a FieldsetTemplate
    /// </summary>
    [Serializable]
    public class FieldsetTemplateEdit : BusinessBase<FieldsetTemplateEdit>
    {
        #region Properties and Fields
        /// <summary>
        /// Identifies the FieldsetTemplateIdProperty property.
        /// </summary>
        private static readonly PropertyInfo<int> _fieldsetTemplateIdProperty = RegisterProperty<int>("FieldsetTemplateId");

        /// <summary>
        /// Gets the fieldset template id.
        /// </summary>
        public int FieldsetTemplateId
        {
            get { return GetProperty<int>(_fieldsetTemplateIdProperty); }
        }

        /// <summary>
        /// Identifies the DataStructureTemplateId property.
        /// </summary>
        private static readonly PropertyInfo<int> _dataStructureTemplateIdProperty = RegisterProperty<int>("DataStructureTemplateId");

        /// <summary>
        /// Gets or sets the data structure template id.
        /// </summary>
        public int DataStructureTemplateId
        {
            get { return GetProperty<int>(_dataStructureTemplateIdProperty); }
            set { SetProperty(_dataStructureTemplateIdProperty, value); }
        }

        /// <summary>
        /// Identifies the FieldsetNamingTemplate property.
        /// </summary>
        private static readonly PropertyInfo<string> _fieldsetNamingTemplateProperty = RegisterProperty<string>("FieldsetNamingTemplate");

        /// <summary>
        /// Gets the fieldset naming template.
        /// </summary>
        [Required]
        [MaxLength(1000)]
        [CharacterSet("NamingTemplate")]
        public string FieldsetNamingTemplate
        {
            get { return GetProperty<string>(_fieldsetNamingTemplateProperty); }
            set { SetProperty(_fieldsetNamingTemplateProperty, value); }
        }

        /// <summary>
        /// Identifies the FieldsetBehaviours property.
        /// </summary>
        private static readonly PropertyInfo<FieldsetBehaviours> _fieldsetBehavioursProperty = RegisterProperty<FieldsetBehaviours>("FieldsetBehaviours");

        /// <summary>
        /// Gets or sets the fieldset behaviours.
        /// </summary>
        public FieldsetBehaviours FieldsetBehaviours
        {
            get { return GetProperty<FieldsetBehaviours>(_fieldsetBehavioursProperty); }
            set { SetProperty(_fieldsetBehavioursProperty, value); }
        }

        /// <summary>
        /// Identifies the PurposeProperty property.
        /// </summary>
        private static readonly PropertyInfo<string> _purposeProperty = RegisterProperty<string>("Purpose");
        
        /// <summary>
        /// Gets the purpose.
        /// </summary>
        public string Purpose
        {
            get { return GetProperty<string>(_purposeProperty); }
        }

        /// <summary>
        /// Identifies the SequenceProperty property.
        /// </summary>
        private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>("Sequence");

        /// <summary>
        /// Gets or sets the sequence.
        /// </summary>
        public int Sequence
        {
            get { return GetProperty<int>(_sequenceProperty); }
            set { SetProperty(_sequenceProperty, value); }
        }

        /// <summary>
        /// Identifies the CreatedAt property.
        /// </summary>
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>("CreatedAt");

        /// <summary>
        /// Gets the creation date.
        /// </summary>
        [Required]
        public DateTime CreatedAt
        {
            get { return GetProperty<DateTime>(_createdAtProperty); }
        }

        /// <summary>
        /// Identifies the CreatedBy property.
        /// </summary>
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>("CreatedBy");

        /// <summary>
        /// Gets or sets the creator.
        /// </summary>
        [Required]
        public string CreatedBy
        {
            get { return GetProperty<string>(_createdByProperty); }
            set { SetProperty(_createdByProperty, value); }
        }

        /// <summary>
        /// Identifies the UpdatedAt property.
        /// </summary>
        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>("UpdatedAt");

        /// <summary>
        /// Gets the last update date.
        /// </summary>
        [Required]
        public DateTime UpdatedAt
        {
            get { return GetProperty<DateTime>(_updatedAtProperty); }
        }

        /// <summary>
        /// Identifies the UpdatedBy property.
        /// </summary>
        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>("UpdatedBy");

        /// <summary>
        /// Gets or sets the last updater.
        /// </summary>
        [Required]
        public string UpdatedBy
        {
            get { return GetProperty<string>(_updatedByProperty); }
            set { SetProperty(_updatedByProperty, value); }
        }

        /// <summary>
        /// Identifies the IsDeletableProperty property.
        /// </summary>
        private static readonly PropertyInfo<bool> _isDeletableProperty = RegisterProperty<bool>("IsDeletable");

        /// <summary>
        /// Gets whether the fieldset can be deleted.
        /// </summary>
        public bool IsDeletable
        {
            get { return GetProperty<bool>(_isDeletableProperty); }
        }

        /// <summary>
        /// Identifies the FieldsetMemberTemplateEditsProperty property.
        /// </summary>
        private static readonly PropertyInfo<FieldsetMemberTemplateEdits> _fieldsetMemberTemplateEditsProperty = RegisterProperty<FieldsetMemberTemplateEdits>("FieldsetMemberTemplates");

        /// <summary>
        /// Gets the fieldset member templates.
        /// </summary>
        public FieldsetMemberTemplateEdits FieldsetMemberTemplates
        {
            get { return ReadProperty(_fieldsetMemberTemplateEditsProperty); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldsetTemplateEdit"/> class.
        /// </summary>
        private FieldsetTemplateEdit()
        {
            // Prevent direct creation
        }
        #endregion

        #region Overrides

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            BusinessRules.AddRule(new ApplyFieldsetPurposeRule(_fieldsetBehavioursProperty, _purposeProperty));
            BusinessRules.AddRule(new ApplyFieldsetIsDeletableRule(_fieldsetBehavioursProperty, _isDeletableProperty));
        }
        #endregion

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
        }

        #region Data Access

        /// <summary>
        /// Creates this instance.
        /// Method called by the CSLA framework
        /// </summary>
        [CreateChild]
        private async Task DataPortal_CreateAsync()
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);

                FieldsetMemberTemplateEdits fieldsetMembers = await DataPortal.CreateChildAsync<FieldsetMemberTemplateEdits>();
                LoadProperty(_fieldsetMemberTemplateEditsProperty, fieldsetMembers);
            }
            BusinessRules.CheckRules();
        }

        /// <summary>
        /// Fetches this instance.
        /// Method called by the CSLA framework
        /// </summary>
        /// <param name="data">The item.</param>
        /// <param name="repository">The repository.</param>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(FieldsetTemplateDTO data, [Inject] DataAccess.IFieldsetTemplateRepository repository)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Loads the business object from a <see cref="FieldsetTemplateDTO" />.
        /// </summary>
        /// <param name="data">Data to use to create the business object.</param>
        private async Task LoadObjectAsync(FieldsetTemplateDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_fieldsetTemplateIdProperty, data.FieldsetTemplateId);
                LoadProperty(_dataStructureTemplateIdProperty, data.DataStructureTemplateId);
                LoadProperty(_fieldsetNamingTemplateProperty, data.FieldsetNamingTemplate);
                LoadProperty(_fieldsetBehavioursProperty, (FieldsetBehaviours)data.FieldsetBehaviours);
                LoadProperty(_sequenceProperty, data.Sequence);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);

                var fieldsetMembers = await DataPortal.FetchChildAsync<FieldsetMemberTemplateEdits>(data.FieldsetTemplateId);

                LoadProperty(_fieldsetMemberTemplateEditsProperty, fieldsetMembers);
            }
            BusinessRules.CheckRules();
        }

        /// <summary>
        /// Sets defaults for and then inserts a new FieldsetTemplate into the database.
        /// </summary>
        /// <param name="repository">The repository.</param>
        [InsertChild]
        private void DataPortal_Insert(DataStructureTemplateEdit parent, [Inject] DataAccess.IFieldsetTemplateRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            LoadProperty(_dataStructureTemplateIdProperty, parent.DataStructureTemplateId);

            FieldsetTemplateDTO data = LoadDTO();
            data = repository.Insert(data);
            LoadObjectChanges(data);
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Updates and save changes to the fieldset plus children.
        /// </summary>
        /// <param name="repository">The repository.</param>
        [UpdateChild]
        private void DataPortal_Update(DataStructureTemplateEdit parent, [Inject] DataAccess.IFieldsetTemplateRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            if (this.IsSelfDirty)
            {
                FieldsetTemplateDTO data = LoadDTO();
                data = repository.Update(data);
                LoadObjectChanges(data);
            }
            FieldManager.UpdateChildren(this);
        }

        private FieldsetTemplateDTO LoadDTO()
        {
            return new FieldsetTemplateDTO
            {
                FieldsetTemplateId = ReadProperty(_fieldsetTemplateIdProperty),
                DataStructureTemplateId = ReadProperty(_dataStructureTemplateIdProperty),
                FieldsetNamingTemplate = ReadProperty(_fieldsetNamingTemplateProperty),
                FieldsetBehaviours = (long)ReadProperty(_fieldsetBehavioursProperty),
                Sequence = ReadProperty(_sequenceProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty),
            };
        }

        private void LoadObjectChanges(FieldsetTemplateDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_fieldsetTemplateIdProperty, data.FieldsetTemplateId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// Performs the data operations for child deletion.
        /// </summary>
        /// <param name="parent">The parent data structure template.</param>
        /// <param name="repository">The repository.</param>
        [DeleteSelfChild]
        private void DataPortal_DeleteSelf(DataStructureTemplateEdit parent, [Inject] DataAccess.IFieldsetTemplateRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var fieldsetTemplateId = ReadProperty(_fieldsetTemplateIdProperty);
            repository.Delete(fieldsetTemplateId);
        }
        #endregion 
    }
}
