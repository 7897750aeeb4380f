/*
 * Represents one fieldset of a data structure as a CSLA editable child object, and it owns a
 * FieldsetMemberEdits child list. The object is created with user names, local timestamps and an
 * empty member list. It can also be fetched from a FieldsetDTO, after which its members are
 * fetched by FieldsetId. Purpose and IsDeletable are never loaded or saved here; they are handed
 * to the two rules added in AddBusinessRules together with FieldsetBehaviours. On save, insert or
 * update writes the fieldset row first, takes back the id and timestamps, and then has CSLA update
 * the member list. Delete-self removes the row by id.
 */
using System;
using System.Threading.Tasks;
using Csla;
using Csla.Rules;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using CalneDor.Core.Design.Rules;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Validation.Core;

namespace CalneDor.Core.Design
{
    /// <summary>
    /// Edit object for Fieldset, implements unit of work pattern. 
    /// This is a child object, managed by the FieldsetEdits list.
    /// </summary>
    [Serializable]
    public class FieldsetEdit : BusinessBase<FieldsetEdit>
    {
        #region Properties

        /// <summary>
        /// Read-only to callers; set only when loading a DTO and after insert from the repository's
        /// returned DTO.
        /// </summary>
        private static readonly PropertyInfo<int> _fieldsetIdProperty = RegisterProperty<int> (nameof(FieldsetId));
        public int FieldsetId
        {
            get { return GetProperty(_fieldsetIdProperty); }
        }

        /// <summary>
        /// Has a public setter, but insert overwrites it with the parent's DataStructureId before
        /// the row is written.
        /// </summary>
        private static readonly PropertyInfo<int> _dataStructureIdProperty = RegisterProperty<int> (nameof(DataStructureId));
        public int DataStructureId
        {
            get { return GetProperty(_dataStructureIdProperty); }
            set { SetProperty(_dataStructureIdProperty, value); }
        }

        private static readonly PropertyInfo<string> _fieldsetNameProperty = RegisterProperty<string> (nameof(FieldsetName));
        [Required]
        [MaxLength(200)]
        [CharacterSet("LatinAlphanumeric")]
        public string FieldsetName
        {
            get { return GetProperty(_fieldsetNameProperty); }
            set { SetProperty(_fieldsetNameProperty, value); }
        }

        private static readonly PropertyInfo<FieldsetBehaviours> _fieldsetBehavioursProperty = RegisterProperty<FieldsetBehaviours> (nameof(FieldsetBehaviours));
        public FieldsetBehaviours FieldsetBehaviours
        {
            get { return GetProperty(_fieldsetBehavioursProperty); }
            set { SetProperty(_fieldsetBehavioursProperty, value); }
        }

        private static readonly PropertyInfo<string> _purposeProperty = RegisterProperty<string>(p => p.Purpose); // not user changeable --> no point saving it..
        /// <summary>
        /// No load or save method here touches this value; it is given to ApplyFieldsetPurposeRule
        /// together with FieldsetBehaviours.
        /// </summary>
        public string Purpose
        {
            get { return GetProperty(_purposeProperty); }
        }

        // sequence shows the sorting order, when displayed in the grid
        private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(p => p.Sequence);
        /// <summary>
        /// Public setter through SetProperty, so the owning list's assignment for a new item and
        /// any reorder mark the fieldset dirty.
        /// </summary>
        public int Sequence
        {
            get { return GetProperty(_sequenceProperty); }
            set { SetProperty(_sequenceProperty, value); }
        }

        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime> (nameof(CreatedAt));
        [Required]
        public DateTime CreatedAt
        {
            get { return GetProperty(_createdAtProperty); }
        }

        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string> (nameof(CreatedBy));
        [Required]
        public string CreatedBy
        {
            get { return GetProperty(_createdByProperty); }
            set { SetProperty(_createdByProperty, value); }
        }

        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime> (nameof(UpdatedAt));
        [Required]
        public DateTime UpdatedAt
        {
            get { return GetProperty(_updatedAtProperty); }
        }

        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string> (nameof(UpdatedBy));
        [Required]
        public string UpdatedBy
        {
            get { return GetProperty(_updatedByProperty); }
            set { SetProperty(_updatedByProperty, value); }
        }

        private static readonly PropertyInfo<bool> _isDeletableProperty = RegisterProperty<bool>(p => p.IsDeletable);
        /// <summary>
        /// Like Purpose, not loaded or saved here; it is given to ApplyFieldsetIsDeletableRule
        /// together with FieldsetBehaviours.
        /// </summary>
        public bool IsDeletable
        {
            get { return GetProperty(_isDeletableProperty); }
        }

        private static readonly PropertyInfo<FieldsetMemberEdits> _fieldsetMemberEditsProperty = RegisterProperty<FieldsetMemberEdits> (nameof(FieldsetMembers));
        /// <summary>
        /// Read with ReadProperty, so no authorization check runs on get. The list is present once
        /// create or fetch has loaded it.
        /// </summary>
        public FieldsetMemberEdits FieldsetMembers
        {
            get
            {
                return ReadProperty(_fieldsetMemberEditsProperty);
            }
        }

        #endregion

        #region Private Constructor

        /// <summary>
        /// The FieldsetEdit type is meant to be managed by the <see cref="FieldsetEdits"/> class.
        /// This constructor is set as "private" to prevent application code from calling
        /// the constructor directly.
        /// </summary>
        private FieldsetEdit()
        {
            // require use of factory methods
        }

        #endregion

        #region Business Rules

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            // add our property based business rules
            BusinessRules.AddRule(new ApplyFieldsetPurposeRule(_fieldsetBehavioursProperty, _purposeProperty));
            // Both rules get FieldsetBehaviours together with a derived property. CheckRules after
            // create and after fetch runs them once the loaded values are in place.
            BusinessRules.AddRule(new ApplyFieldsetIsDeletableRule(_fieldsetBehavioursProperty, _isDeletableProperty));
        }


        #endregion

        #region Object Authorization

        /// <summary>
        /// Adds the object authorization rules.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
        }

        #endregion

        #region DataPortal Hooks

        /// <summary>
        /// Called when creating a new FieldsetEdit in the DataPortal.
        /// </summary>
        [CreateChild]
        protected override void DataPortal_Create()
        {
            // The new fieldset gets user names, local timestamps and an empty member list created
            // as a child through the data portal. No behaviours or name defaults are set.
            using (BypassPropertyChecks)
            {
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
                LoadProperty(_fieldsetMemberEditsProperty, DataPortal.CreateChild<FieldsetMemberEdits>());
            }

            // Runs the rules once, so Purpose and IsDeletable are worked out for the default
            // behaviours value.
            BusinessRules.CheckRules();
        }

        /// <summary>
        /// Loads a FieldsetEdit from the database, based on given FieldsetId.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(FieldsetDTO data, [Inject] IFieldsetRepository repository)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Loads the DTO values and converts the numeric FieldsetBehaviours back to the enum. It
        /// then fetches the member list for this FieldsetId and only after that checks rules, so
        /// the rule pass sees both behaviours and members.
        /// </summary>
        private async Task LoadObjectAsync(FieldsetDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_fieldsetIdProperty, data.FieldsetId);
                LoadProperty(_dataStructureIdProperty, data.DataStructureId);
                LoadProperty(_fieldsetNameProperty, data.FieldsetName);
                LoadProperty(_fieldsetBehavioursProperty, (FieldsetBehaviours)data.FieldsetBehaviours);
                LoadProperty(_sequenceProperty, data.Sequence);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);

                // Members are fetched as a child list keyed by this fieldset's id; the call is
                // awaited inside the bypass block, which stays open until it completes.
                var items = await DataPortal.FetchChildAsync<FieldsetMemberEdits>(data.FieldsetId);
                LoadProperty(_fieldsetMemberEditsProperty, items);
            }

            BusinessRules.CheckRules();
        }

        /// <summary>
        /// Called when inserting a new Fieldset object in the database.
        /// </summary>
        /// <param name="parent">The parent DataStructureEdit object.</param>
        [InsertChild]
        private void DataPortal_Insert(DataStructureEdit parent, [Inject] IFieldsetRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // The parent's id is copied in first, so the inserted row carries the link to its data
            // structure.
            LoadProperty(_dataStructureIdProperty, parent.DataStructureId);

            var dto = LoadDTO();
            dto = repository.Insert(dto);
            LoadObjectChanges(dto);
            // The member list is saved after the fieldset row, when FieldsetId already holds the
            // repository's value.
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Called when updating a Fieldset object in the database.
        /// </summary>
        /// <param name="parent">The parent DataStructureEdit object.</param>
        [UpdateChild]
        private void DataPortal_Update(DataStructureEdit parent, [Inject] IFieldsetRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // An unchanged fieldset is not sent to the repository, but its member list is still
            // updated.
            if (IsSelfDirty)
            {
                var dto = LoadDTO();
                dto = repository.Update(dto);
                LoadObjectChanges(dto);
            }

            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// FieldsetBehaviours is stored as a long. Purpose, IsDeletable and the member list are not
        /// part of the DTO.
        /// </summary>
        private FieldsetDTO LoadDTO()
        {
            var retVal = new FieldsetDTO()
            {
                FieldsetId = ReadProperty(_fieldsetIdProperty),
                DataStructureId = ReadProperty(_dataStructureIdProperty),
                FieldsetName = ReadProperty(_fieldsetNameProperty),
                FieldsetBehaviours = (long)ReadProperty(_fieldsetBehavioursProperty),
                Sequence = ReadProperty(_sequenceProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty)
            };

            return retVal;
        }

        /// <summary>
        /// Takes back only the repository's id and timestamps, bypassing property checks.
        /// </summary>
        private void LoadObjectChanges(FieldsetDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_fieldsetIdProperty, data.FieldsetId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }

        }

        /// <summary>
        /// Self-deletes the Fieldset object from database.
        /// </summary>
        /// <param name="parent">The parent object.</param>
        [DeleteSelfChild]
        private void DataPortal_DeleteSelfAsync(DataStructureEdit parent, [Inject] IFieldsetRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // Deletes by the id currently held, which after a fetch or insert is the repository's
            // id.
            var fieldsetId = ReadProperty(_fieldsetIdProperty);
            repository.Delete(fieldsetId);
        }

        #endregion
    }
}
