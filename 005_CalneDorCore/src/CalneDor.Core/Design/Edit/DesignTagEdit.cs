/*
 * Represents one tag attached to a design as a CSLA editable child, carrying the design id, the
 * tag id and created and updated audit fields. A new instance gets its audit names and times in
 * the child create. An existing one is filled from a DesignTagDTO when the parent list fetches it.
 * When the parent DesignEdit saves, the data portal calls the insert, update or delete-self
 * method. Insert and update turn the object into a DTO through LoadDTO, hand it to the injected
 * IDesignTagRepository, and copy the store's key and timestamps back through LoadObjectChanges.
 */
using Csla;
using CalneDor.Core.Design.DataAccess;
using System;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace CalneDor.Core.Design
{
    [Serializable]
#pragma warning disable CS0659 // Type overrides Object.Equals(object o) but does not override Object.GetHashCode()
    public class DesignTagEdit : BusinessBase<DesignTagEdit>
#pragma warning restore CS0659 // Type overrides Object.Equals(object o) but does not override Object.GetHashCode()
    {
        /// <summary>
        /// There is no setter; the value is loaded only by a fetch or by LoadObjectChanges after an
        /// insert, so a new object holds 0 until the repository returns a key.
        /// </summary>
        private static readonly PropertyInfo<int> _designTagIdProperty = RegisterProperty<int>("DesignTagId");
        public int DesignTagId
        {
            get { return GetProperty(_designTagIdProperty); }
        }

        /// <summary>
        /// Read-only to callers; for a new tag it is taken from the parent DesignEdit at insert
        /// time, not at create.
        /// </summary>
        private static readonly PropertyInfo<int> _designIdProperty = RegisterProperty<int>("DesignId");
        public int DesignId
        {
            get { return GetProperty(_designIdProperty); }
        }

        /// <summary>
        /// Set through SetProperty, so a change runs the rules and marks the object dirty, and that
        /// is what makes DataPortal_Update write it.
        /// </summary>
        private static readonly PropertyInfo<int> _tagIdProperty = RegisterProperty<int>("TagId");
        public int TagId
        {
            get { return GetProperty(_tagIdProperty); }
            set { SetProperty(_tagIdProperty, value); }
        }

        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>("CreatedAt");
        [Required]
        public DateTime CreatedAt
        {
            get { return GetProperty(_createdAtProperty); }
        }

        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>("CreatedBy");
        [Required]
        public string CreatedBy
        {
            get { return GetProperty(_createdByProperty); }
            set { SetProperty(_createdByProperty, value); }
        }

        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>("UpdatedAt");
        [Required]
        public DateTime UpdatedAt
        {
            get { return GetProperty(_updatedAtProperty); }
        }

        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>("UpdatedBy");
        [Required]
        public string UpdatedBy
        {
            get { return GetProperty(_updatedByProperty); }
            set { SetProperty(_updatedByProperty, value); }
        }

#region Constructor

        /// <summary>
        /// Private so that instances come only from the data portal, which calls the attributed
        /// DataPortal_ methods below.
        /// </summary>
        private DesignTagEdit()
        { /* Require use of factory methods */ }

#endregion

#region Data Validation

        /// <summary>
        /// Adds no rules of its own; the base call registers the DataAnnotations attributes, such
        /// as Required, as rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }

#endregion

#region Authorization Rules

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            // Additional authorization rules can be added here.
        }

#endregion

#region Data Access

        /// <summary>
        /// Child create: the audit fields are loaded inside BypassPropertyChecks so no per-field
        /// checks run, then CheckRules evaluates everything once; DesignId and TagId are left at 0.
        /// </summary>
        [CreateChild]
        private Task DataPortal_Create([Inject] IDesignTagRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            using (BypassPropertyChecks)
            {
                // The ?. chain yields null when there is no user or identity, and the Required
                // rule on CreatedBy and UpdatedBy then reports that as broken after CheckRules.
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                // Both times come from DateTime.Now on the machine running the create; after an
                // insert the store's values replace them through LoadObjectChanges.
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
            }

            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Called by DesignTagEdits through DataPortal.FetchChildAsync with one DTO from the
        /// repository's list; the data is already fetched, so this only copies it in.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChild(DesignTagDTO data, [Inject] IDesignTagRepository repository)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Copies every DTO field, then runs CheckRules so the broken-rule state matches the stored
        /// values, because LoadProperty itself runs no rules.
        /// </summary>
        private Task LoadObjectAsync(DesignTagDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_designTagIdProperty, data.DesignTagId);
                LoadProperty(_designIdProperty, data.DesignId);
                LoadProperty(_tagIdProperty, data.TagId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);
            }

            BusinessRules.CheckRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs when the parent DesignEdit saves and this child is new. The parent's DesignId is
        /// loaded first so the DTO carries it. The repository's result then supplies the id and
        /// timestamps, and UpdateChildren saves any children held by this object's field manager.
        /// </summary>
        [InsertChild]
        private void DataPortal_Insert(DesignEdit parent, [Inject] IDesignTagRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            LoadProperty(_designIdProperty, parent.DesignId);
            var data = LoadDTO();
            data = repository.Insert(data);
            LoadObjectChanges(data);
            FieldManager.UpdateChildren(this);
        }

        [UpdateChild]
        private void DataPortal_Update(DesignEdit parent, [Inject] IDesignTagRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // Skips the repository call when none of this object's own properties changed, but
            // still passes the save on to children.
            if (IsSelfDirty)
            {
                var data = LoadDTO();
                data = repository.Update(data);
                LoadObjectChanges(data);
            }

            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// Takes a snapshot of all seven fields, read with ReadProperty so no authorization check
        /// applies; DesignTagId is 0 for a tag not yet inserted.
        /// </summary>
        private DesignTagDTO LoadDTO()
        {
            var returnValue = new DesignTagDTO
            {
                DesignTagId = ReadProperty(_designTagIdProperty),
                DesignId = ReadProperty(_designIdProperty),
                TagId = ReadProperty(_tagIdProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty)
            };

            return returnValue;
        }

        /// <summary>
        /// Takes back only the key and the two timestamps from the store; TagId, DesignId and the
        /// user names keep the values that were sent.
        /// </summary>
        private void LoadObjectChanges(DesignTagDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_designTagIdProperty, data.DesignTagId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        [DeleteSelfChild]
        private void DataPortal_DeleteSelf(DesignEdit parent, [Inject] IDesignTagRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            var designTagId = ReadProperty(_designTagIdProperty);
            repository.Delete(designTagId);
        }
        #endregion

        #region Nested Criteria Class

        /// <summary>
        /// Holds one DesignTagId as a serializable data portal criteria; the private setter fixes
        /// the value at construction.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            public Criteria(int designTagId)
            {
                DesignTagId = designTagId;
            }

            private static readonly PropertyInfo<int> _designTagIdProperty = RegisterProperty<int>("DesignTagId");
            public int DesignTagId
            {
                get { return ReadProperty(_designTagIdProperty); }
                private set { LoadProperty(_designTagIdProperty, value); }
            }
        }

        #endregion
    }
}
