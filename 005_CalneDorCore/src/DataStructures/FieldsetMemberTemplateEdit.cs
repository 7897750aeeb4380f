using Csla;
using CalneDor.Core.Templating.DataStructures.Rules;
using CalneDor.Validation.Core;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using FieldsetMemberTemplateDTO = CalneDor.Core.Templating.DataStructures.DataAccess.FieldsetMemberTemplateDTO;

namespace CalneDor.Core.Templating.DataStructures
{
    /// <summary>
    /// Business object representing a FieldsetMemberTemplate
    /// </summary>
    [Serializable]
    public class FieldsetMemberTemplateEdit : BusinessBase<FieldsetMemberTemplateEdit>
    {
        #region Properties and Fields
        /// <summary>
        /// Identifies the FieldsetMemberTemplateId property.
        /// </summary>
        private static readonly PropertyInfo<int> _fieldsetMemberTemplateIdProperty = RegisterProperty<int>("FieldsetMemberTemplateId");

        /// <summary>
        /// Gets the fieldset member template id.
        /// </summary>
        public int FieldsetMemberTemplateId
        {
            get { return GetProperty<int>(_fieldsetMemberTemplateIdProperty); }
        }

        /// <summary>
        /// Identifies the FieldsetTemplateId property.
        /// </summary>
        private static readonly PropertyInfo<int> _fieldsetTemplateIdProperty = RegisterProperty<int>("FieldsetTemplateId");

        /// <summary>
        /// Gets or sets the fieldset template id.
        /// </summary>
        public int FieldsetTemplateId
        {
            get { return GetProperty<int>(_fieldsetTemplateIdProperty); }
            set { SetProperty(_fieldsetTemplateIdProperty, value); }
        }

        /// <summary>
        /// Identifies the FieldTemplateId property.
        /// </summary>
        private static readonly PropertyInfo<int> _fieldTemplateIdProperty = RegisterProperty<int>("FieldTemplateId");

        /// <summary>
        /// Gets or sets the field template id.
        /// </summary>
        public int FieldTemplateId
        {
            get { return GetProperty<int>(_fieldTemplateIdProperty); }
            set { SetProperty(_fieldTemplateIdProperty, value); }
        }

        /// <summary>
        /// Identifies the Sequence property.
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
        /// Identifies the FieldTemplateName property.
        /// </summary>
        private static readonly PropertyInfo<string> _fieldTemplateNameProperty = RegisterProperty<string>("FieldTemplateName");

        /// <summary>
        /// Gets the field template name.
        /// </summary>
        public string FieldTemplateName
        {
            get { return GetProperty<string>(_fieldTemplateNameProperty); }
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
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldsetMemberTemplateEdit"/> class.
        /// </summary>
        private FieldsetMemberTemplateEdit()
        {
            // Prevent direct creation
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Adds the business rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            BusinessRules.AddRule(new ApplyFieldsetMemberTemplateFieldNameRule(_fieldTemplateIdProperty, _fieldTemplateNameProperty));
        }
        #endregion

        #region Data Access

        /// <summary>
        /// Creates this instance.
        /// Method called by the CSLA framework
        /// </summary>
        [CreateChild]
        private Task DataPortal_CreateAsync()
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name); 
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
            }
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Fetches this instance.
        /// Method called by the CSLA framework
        /// </summary>
        /// <param name="data">The item.</param>
        /// <param name="repository">The repository.</param>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(FieldsetMemberTemplateDTO data, [Inject] DataAccess.IFieldsetMemberTemplateRepository repository)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Loads the business object from a <see cref="FieldsetMemberTemplateDTO" />.
        /// </summary>
        /// <param name="data">Data to use to create the business object.</param>
        private Task LoadObjectAsync(FieldsetMemberTemplateDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_fieldsetMemberTemplateIdProperty, data.FieldsetMemberTemplateId);
                LoadProperty(_fieldsetTemplateIdProperty, data.FieldsetTemplateId);
                LoadProperty(_fieldTemplateIdProperty, data.FieldTemplateId);
                LoadProperty(_fieldTemplateNameProperty, data.FieldTemplateName);
                LoadProperty(_sequenceProperty, data.Sequence);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);
            }
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Sets defaults for and then inserts a new FieldsetMemberTemplate into the database.
        /// </summary>
        /// <param name="repository">The repository.</param>
        [InsertChild]
        private void DataPortal_Insert(FieldsetTemplateEdit parent, [Inject] DataAccess.IFieldsetMemberTemplateRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
            LoadProperty(_fieldsetTemplateIdProperty, parent.FieldsetTemplateId);
            MapFieldTemplateId(parent);
            FieldsetMemberTemplateDTO data = LoadDTO();
            data = repository.Insert(data);
            LoadObjectChanges(data);
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Updates and save changes to the fieldset member plus children.
        /// </summary>
        /// <param name="repository">The repository.</param>
        [UpdateChild]
        private void DataPortal_Update(FieldsetTemplateEdit parent, [Inject] DataAccess.IFieldsetMemberTemplateRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));
            if (IsSelfDirty)
            {
                FieldsetMemberTemplateDTO data = LoadDTO();
                data = repository.Update(data);
                LoadObjectChanges(data);
            }
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Maps the Field template id.
        /// </summary>
        /// <param name="parent"></param>
        private void MapFieldTemplateId(FieldsetTemplateEdit parent)
        {
            DataStructureTemplateEdit dataStructureTemplateEdit = parent.Parent.Parent as DataStructureTemplateEdit;
            if (dataStructureTemplateEdit == null)
                throw new ArgumentNullException(nameof(Parent));
            var mappableFieldTemplateId = ReadProperty(_fieldTemplateIdProperty);
            var item = dataStructureTemplateEdit.FieldTemplates.FirstOrDefault(f => f.OriginalFieldTemplateId == mappableFieldTemplateId);
            if (item != null)
                LoadProperty(_fieldTemplateIdProperty, item.FieldTemplateId);
        }

        private FieldsetMemberTemplateDTO LoadDTO()
        {
            return new FieldsetMemberTemplateDTO
            {
                FieldsetMemberTemplateId = ReadProperty(_fieldsetMemberTemplateIdProperty),
                FieldsetTemplateId = ReadProperty(_fieldsetTemplateIdProperty),
                FieldTemplateId = ReadProperty(_fieldTemplateIdProperty),
                Sequence = ReadProperty(_sequenceProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty),
            };
        }

        private void LoadObjectChanges(FieldsetMemberTemplateDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_fieldsetMemberTemplateIdProperty, data.FieldsetMemberTemplateId);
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
        private void DataPortal_DeleteSelf(FieldsetTemplateEdit parent, [Inject] DataAccess.IFieldsetMemberTemplateRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var fieldsetMemberTemplateId = ReadProperty(_fieldsetMemberTemplateIdProperty);
            repository.Delete(fieldsetMemberTemplateId);
        }
        #endregion

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
         }
    }
}
