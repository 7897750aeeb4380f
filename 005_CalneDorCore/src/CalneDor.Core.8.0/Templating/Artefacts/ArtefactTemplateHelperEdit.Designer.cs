using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
    /// <summary>
    /// Artefact Template Helper Edit (editable child object).<br/>
    /// This is a generated base class of <see cref="ArtefactTemplateHelperEdit"/> business object.
    /// </summary>
    /// <remarks>
    /// The child properties are typically the state data for the object in the UI that you want to update
    /// (or use to validate user input) before you trigger the save action. Data is returned to the
    /// relevant child properties if the save operation causes the server-side state values to change in
    /// any way (through a database trigger or other process).
    /// </remarks>
    [Serializable]
    public partial class ArtefactTemplateHelperEdit : BusinessBase<ArtefactTemplateHelperEdit>
    {
        #region Static Fields

        private static readonly PropertyInfo<int> _artefactTemplateHelperIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateHelperId));
        private static readonly PropertyInfo<int> _artefactTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateId));
        private static readonly PropertyInfo<int> _artefactTemplateHelperTypeIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateHelperTypeId));
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));

        #endregion Static Fields

        #region Properties

        /// <summary>
        /// Gets the Artefact Template Helper Edit value.
        /// This is a property for interacting with the Template Helpers on an Artefact Template.
        /// </summary>
        public int ArtefactTemplateHelperId
            => GetProperty(_artefactTemplateHelperIdProperty);

        /// <summary>
        /// Gets or sets the Artefact Template value.
        /// </summary>
        public int ArtefactTemplateId
        {
            get => GetProperty(_artefactTemplateIdProperty);
            set => SetProperty(_artefactTemplateIdProperty, value);
        }

        /// <summary>
        /// Gets or sets the Artefact Template Helper Type value.
        /// </summary>
        [Required]
        public int ArtefactTemplateHelperTypeId
        {
            get => GetProperty(_artefactTemplateHelperTypeIdProperty);
            set => SetProperty(_artefactTemplateHelperTypeIdProperty, value);
        }

        /// <summary>
        /// Gets the date and time the record was created.
        /// </summary>
        [Required]
        public DateTime CreatedAt
            => GetProperty(_createdAtProperty);

        /// <summary>
        /// Gets or sets the name of the person who created the record.
        /// </summary>
        [Required]
        public string CreatedBy
        {
            get => GetProperty(_createdByProperty);
            set => SetProperty(_createdByProperty, value);
        }

        /// <summary>
        /// Gets the date and time the record was updated.
        /// </summary>
        [Required]
        public DateTime UpdatedAt
            => GetProperty(_updatedAtProperty);

        /// <summary>
        /// Gets or sets the name of the person who updated the record.
        /// </summary>
        [Required]
        public string UpdatedBy
        {
            get => GetProperty(_updatedByProperty);
            set => SetProperty(_updatedByProperty, value);
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ArtefactTemplateHelperEdit"/> class.
        /// </summary>
        /// <remarks> Do not use to create a Csla object. Use factory methods instead.</remarks>
        private ArtefactTemplateHelperEdit()
        {
            // Use factory methods and do not use direct creation.
        }

        #endregion Constructor

        #region Data Access

        /// <summary>
        /// Loads default values for the <see cref="ArtefactTemplateHelperEdit"/> properties.
        /// </summary>
        /// <param name="repository">The ArtefactTemplateHelper repository to use.</param>
        [CreateChild]
        private Task DataPortal_CreateAsync([Inject] IArtefactTemplateHelperRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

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
        /// Loads an <see cref="ArtefactTemplateHelperEdit"/> object from the given DTO.
        /// </summary>
        /// <param name="data">The ArtefactTemplateHelperDTO to use.</param>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(ArtefactTemplateHelperDTO data)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Loads an <see cref="ArtefactTemplateHelperEdit"/> object from the given DTO.
        /// </summary>
        /// <param name="data">The ArtefactTemplateHelperDTO to use.</param>
        private Task LoadObjectAsync(ArtefactTemplateHelperDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactTemplateHelperIdProperty, data.ArtefactTemplateHelperId);
                LoadProperty(_artefactTemplateIdProperty, data.ArtefactTemplateId);
                LoadProperty(_artefactTemplateHelperTypeIdProperty, data.ArtefactTemplateHelperTypeId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);
            }
            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Inserts a new <see cref="ArtefactTemplateHelperEdit"/> object in the database.
        /// </summary>
        /// <param name="parent">The parent object.</param>
        /// <param name="repository">The ArtefactTemplateHelper repository to use.</param>
        [InsertChild]
        private void DataPortal_Insert(ArtefactTemplateEdit parent, [Inject] IArtefactTemplateHelperRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            LoadProperty(_artefactTemplateIdProperty, parent.ArtefactTemplateId);

            var dto = LoadDTO();
            dto = repository.Insert(dto);
            LoadObjectChanges(dto);

            // flushes all pending data operations
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Updates in the database all changes made to the <see cref="ArtefactTemplateHelperEdit"/> object.
        /// </summary>
        /// <param name="parent">The parent object.</param>
        /// <param name="repository">The ArtefactTemplateHelper repository to use.</param>
        [UpdateChild]
        private void DataPortal_Update(ArtefactTemplateEdit parent, [Inject] IArtefactTemplateHelperRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            if (this.IsSelfDirty)
            {
                var dto = LoadDTO();
                dto = repository.Update(dto);
                LoadObjectChanges(dto);
            }

            // flushes all pending data operations
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Loads a <see cref="ArtefactTemplateHelperDTO"/> object from the <see cref="ArtefactTemplateHelperEdit"/> object.
        /// </summary>
        /// <returns>The populated DTO.</returns>
        private ArtefactTemplateHelperDTO LoadDTO()
        {
            return new ArtefactTemplateHelperDTO
            {
                ArtefactTemplateHelperId = ReadProperty(_artefactTemplateHelperIdProperty),
                ArtefactTemplateId = ReadProperty(_artefactTemplateIdProperty),
                ArtefactTemplateHelperTypeId = ReadProperty(_artefactTemplateHelperTypeIdProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty),
            };
        }

        /// <summary>
        /// Loads the given DTO back into the business object.
        /// This is used to refresh any updated fields after performing an insert or update.
        /// </summary>
        /// <param name="dto">The DTO to use.</param>
        private void LoadObjectChanges(ArtefactTemplateHelperDTO dto)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactTemplateHelperIdProperty, dto.ArtefactTemplateHelperId);
                LoadProperty(_createdAtProperty, dto.CreatedAt);
                LoadProperty(_updatedAtProperty, dto.UpdatedAt);
            }
        }

        /// <summary>
        /// Self deletes the <see cref="ArtefactTemplateHelperEdit"/> object.
        /// </summary>
        /// <param name="parent">The parent object.</param>
        /// <param name="repository">The ArtefactTemplateHelper repository to use.</param>
        [DeleteSelfChild]
        private void DataPortal_DeleteSelf(ArtefactTemplateEdit parent, [Inject] IArtefactTemplateHelperRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            var keyValue = ReadProperty(_artefactTemplateHelperIdProperty);
            repository.Delete(keyValue);
        }

        #endregion Data Access

        #region Criteria

        /// <summary>
        /// Criteria holding the key of an <see cref="ArtefactTemplateHelperEdit"/> object.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            private static readonly PropertyInfo<int> _artefactTemplateHelperIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateHelperId));

            /// <summary>
            /// Initializes a new instance of the <see cref="Criteria"/> class.
            /// </summary>
            /// <param name="artefactTemplateHelperId">The Artefact Template Helper id.</param>
            public Criteria(int artefactTemplateHelperId)
            {
                ArtefactTemplateHelperId = artefactTemplateHelperId;
            }

            /// <summary>
            /// Gets the Artefact Template Helper id.
            /// </summary>
            public int ArtefactTemplateHelperId
            {
                get => ReadProperty(_artefactTemplateHelperIdProperty);
                private set => LoadProperty(_artefactTemplateHelperIdProperty, value);
            }
        }

        #endregion Criteria
    }
}
