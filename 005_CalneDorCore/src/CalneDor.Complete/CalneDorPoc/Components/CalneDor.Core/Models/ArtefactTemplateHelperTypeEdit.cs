/*
 * Holds one artefact template helper type as an editable CSLA business object, covering creating a
 * blank one and fetching, inserting, updating and deleting it. The static factory methods call the
 * data portal, which routes to the matching [Create], [Fetch] or [Delete] method. Inserts and
 * updates run when the object is saved: a new object is inserted and any other object is updated.
 * Every data method works with an injected IArtefactTemplateHelperTypeRepository through
 * ArtefactTemplateHelperTypeDTO. LoadDTO copies state out, and LoadObjectAsync or
 * LoadObjectChanges copy it back in. Validation comes from the property attributes, and every
 * object-level operation requires the Users role.
 */
using System;
using System.Threading.Tasks;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Templating.DataAccess;
using CalneDor.Validation.Core;
using System.ComponentModel.DataAnnotations;
using System.Transactions;
using System.ComponentModel;

namespace CalneDor.Core.Templating
{
    [Serializable]
    public class ArtefactTemplateHelperTypeEdit : BusinessBase<ArtefactTemplateHelperTypeEdit>
    {
        #region Property Registration

        /// <summary>
        /// Registered property metadata whose values live in CSLA's field manager. GetProperty and
        /// SetProperty apply authorization and rules, while LoadProperty and ReadProperty, which
        /// the data methods use, skip them.
        /// </summary>
        private static readonly PropertyInfo<int> _artefactTemplateHelperTypeIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateHelperTypeId));
        private static readonly PropertyInfo<int> _codeGenTemplateSourceIdProperty = RegisterProperty<int>(nameof(CodeGenTemplateSourceId));
        private static readonly PropertyInfo<string> _artefactTemplateHelperTypeCodeProperty = RegisterProperty<string>(nameof(ArtefactTemplateHelperTypeCode));
        private static readonly PropertyInfo<string> _artefactTemplateHelperTypeKnownAsNameProperty = RegisterProperty<string>(nameof(ArtefactTemplateHelperTypeKnownAsName));
        private static readonly PropertyInfo<string> _artefactTemplateHelperTypeFullTypeNameProperty = RegisterProperty<string>(nameof(ArtefactTemplateHelperTypeFullTypeName));
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));

        #endregion

        #region Business Properties


        /// <summary>
        /// Read-only to callers. The id is set only by LoadProperty, either from a fetched DTO or
        /// from the DTO the repository returns after an insert or update.
        /// </summary>
        public int ArtefactTemplateHelperTypeId
        {
            get { return GetProperty(_artefactTemplateHelperTypeIdProperty); }
        }

        /// <summary>
        /// Has no validation attribute, so any int, including zero, passes validation.
        /// </summary>
        public int CodeGenTemplateSourceId
        {
            get => GetProperty(_codeGenTemplateSourceIdProperty);
            set => SetProperty(_codeGenTemplateSourceIdProperty, value);
        }

        /// <summary>
        /// The base AddBusinessRules turns Required and MaxLength into CSLA rules. A null, empty or
        /// longer than 250 character value marks the object invalid and appears in
        /// BrokenRulesCollection.
        /// </summary>
        [Required]
        [MaxLength(250)]
        [CharacterSet("LatinFreeText")]
        public string ArtefactTemplateHelperTypeCode
        {
            get { return GetProperty(_artefactTemplateHelperTypeCodeProperty); }
            set { SetProperty(_artefactTemplateHelperTypeCodeProperty, value); }
        }

        [Required]
        [MaxLength(200)]
        [CharacterSet("LatinFreeText")]
        public string ArtefactTemplateHelperTypeKnownAsName
        {
            get { return GetProperty(_artefactTemplateHelperTypeKnownAsNameProperty); }
            set { SetProperty(_artefactTemplateHelperTypeKnownAsNameProperty, value); }
        }

        /// <summary>
        /// Allows up to 1000 characters and, unlike the code and the name, has no CharacterSet
        /// attribute.
        /// </summary>
        [Required]
        [MaxLength(1000)]
        public string ArtefactTemplateHelperTypeFullTypeName
        {
            get { return GetProperty(_artefactTemplateHelperTypeFullTypeNameProperty); }
            set { SetProperty(_artefactTemplateHelperTypeFullTypeNameProperty, value); }
        }

        /// <summary>
        /// Has no setter. It is stamped on create and afterwards replaced only by values coming
        /// from the repository.
        /// </summary>
        [Required]
        public DateTime CreatedAt
        {
            get { return GetProperty(_createdAtProperty); }
        }

        [Required]
        public string CreatedBy
        {
            get { return GetProperty(_createdByProperty); }
            set { SetProperty(_createdByProperty, value); }
        }

        [Required]
        public DateTime UpdatedAt
        {
            get { return GetProperty(_updatedAtProperty); }
        }

        [Required]
        public string UpdatedBy
        {
            get { return GetProperty(_updatedByProperty); }
            set { SetProperty(_updatedByProperty, value); }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Private, so instances come only from the data portal through the factory methods below.
        /// </summary>
        private ArtefactTemplateHelperTypeEdit() { }
        #endregion

        #region Factory Methods

        /// <summary>
        /// Runs DataPortal_CreateAsync locally. The result is new and not yet stored, so saving it
        /// performs an insert.
        /// </summary>
        public async static Task<ArtefactTemplateHelperTypeEdit> NewArtefactTemplateHelperTypeEditAsync()
        {
            return await DataPortal.CreateAsync<ArtefactTemplateHelperTypeEdit>();
        }

        /// <summary>
        /// Wraps the id in a Criteria so the data portal routes the call to DataPortal_FetchAsync.
        /// </summary>
        public async static Task<ArtefactTemplateHelperTypeEdit> GetArtefactTemplateHelperTypeEditAsync(int artefactTemplateHelperTypeId)
        {
            return await DataPortal.FetchAsync<ArtefactTemplateHelperTypeEdit>(new Criteria(artefactTemplateHelperTypeId));
        }

        /// <summary>
        /// Deletes by id straight through DataPortal_DeleteAsync, without fetching the object
        /// first.
        /// </summary>
        public async static Task DeleteArtefactTemplateHelperTypeEditAsync(int artefactTemplateHelperTypeId)
        {
            await DataPortal.DeleteAsync<ArtefactTemplateHelperTypeEdit>(new Criteria(artefactTemplateHelperTypeId));
        }

        #endregion

        #region Business Rules

        protected override void AddBusinessRules()
        {
            // The base call is what turns the DataAnnotations attributes on the properties into
            // validation rules; without it the object would report no broken rules.
            base.AddBusinessRules();
        }

        /// <summary>
        /// CSLA finds this static method by its name and runs it once per type. Getting, creating,
        /// editing and deleting each require the caller to be in the Users role, otherwise the data
        /// portal refuses the operation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(ArtefactTemplateHelperTypeEdit), new IsInRole(AuthorizationActions.GetObject, "Users"));
            BusinessRules.AddRule(typeof(ArtefactTemplateHelperTypeEdit), new IsInRole(AuthorizationActions.CreateObject, "Users"));
            BusinessRules.AddRule(typeof(ArtefactTemplateHelperTypeEdit), new IsInRole(AuthorizationActions.EditObject, "Users"));
            BusinessRules.AddRule(typeof(ArtefactTemplateHelperTypeEdit), new IsInRole(AuthorizationActions.DeleteObject, "Users"));
        }

        #endregion

        #region Data Access Portal Actions

        /// <summary>
        /// RunLocal keeps creation on the calling side, so no repository is involved. The user name
        /// is null when there is no identity, and both timestamps use local time.
        /// </summary>
        [Create]
        [RunLocal]
        private Task DataPortal_CreateAsync()
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
            }

            // Rules are checked once after loading, so a new object is reported invalid at once,
            // with the required code, name and full type name still empty.
            BusinessRules.CheckRules();
            
            return Task.CompletedTask;
        }

        [Fetch]
        private async Task DataPortal_FetchAsync(Criteria criteria, [Inject] IArtefactTemplateHelperTypeRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            // Loads the single record matching the criteria id, then copies every field in.
            var data = await repository.FetchAsync(criteria.ArtefactTemplateHelperTypeId);

            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Overwrites every property from the DTO, then rechecks the rules so IsValid reflects the
        /// stored values against the current attributes.
        /// </summary>
        private Task LoadObjectAsync(ArtefactTemplateHelperTypeDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactTemplateHelperTypeIdProperty, data.ArtefactTemplateHelperTypeId);
                LoadProperty(_codeGenTemplateSourceIdProperty, data.CodeGenTemplateSourceId);
                LoadProperty(_artefactTemplateHelperTypeCodeProperty, data.ArtefactTemplateHelperTypeCode);
                LoadProperty(_artefactTemplateHelperTypeKnownAsNameProperty, data.ArtefactTemplateHelperTypeKnownAsName);
                LoadProperty(_artefactTemplateHelperTypeFullTypeNameProperty, data.ArtefactTemplateHelperTypeFullTypeName);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);
            }

            BusinessRules.CheckRules();

            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs inside a TransactionScope at ReadCommitted. Async flow lets the ambient transaction
        /// follow the awaited repository call, so the insert and any child updates commit or roll
        /// back together.
        /// </summary>
        [Insert]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_InsertAsync([Inject] IArtefactTemplateHelperTypeRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            var data = LoadDTO();
            
            // The returned DTO replaces the one sent. LoadObjectChanges takes only its id and
            // timestamps, so the code, the names and the user fields keep the values this object
            // sent.
            data = await repository.InsertAsync(data);

            LoadObjectChanges(data);

            // Passes this object as parent so any child objects held by the field manager are
            // saved in the same transaction.
            FieldManager.UpdateChildren(this);
        }

        [Update]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_UpdateAsync([Inject] IArtefactTemplateHelperTypeRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            // Writes this record only when its own fields changed. Children still go to
            // UpdateChildren either way, so an unchanged parent with a changed child makes no
            // repository call of its own.
            if (IsSelfDirty)
            {
                var data = LoadDTO();
                
                data = await repository.UpdateAsync(data);

                LoadObjectChanges(data);
            }
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// ReadProperty copies every field without authorization checks. For an object created here
        /// and not yet inserted, the id is still the default 0.
        /// </summary>
        ArtefactTemplateHelperTypeDTO LoadDTO()
        {
            return new ArtefactTemplateHelperTypeDTO
            {
                ArtefactTemplateHelperTypeId = ReadProperty(_artefactTemplateHelperTypeIdProperty),
                CodeGenTemplateSourceId = ReadProperty(_codeGenTemplateSourceIdProperty),
                ArtefactTemplateHelperTypeCode = ReadProperty(_artefactTemplateHelperTypeCodeProperty),
                ArtefactTemplateHelperTypeKnownAsName = ReadProperty(_artefactTemplateHelperTypeKnownAsNameProperty),
                ArtefactTemplateHelperTypeFullTypeName = ReadProperty(_artefactTemplateHelperTypeFullTypeNameProperty),
                CreatedAt = ReadProperty(_createdAtProperty),
                CreatedBy = ReadProperty(_createdByProperty),
                UpdatedAt = ReadProperty(_updatedAtProperty),
                UpdatedBy = ReadProperty(_updatedByProperty)
            };
        }

        /// <summary>
        /// Copies back only the values the repository may assign, leaving the editable fields
        /// untouched.
        /// </summary>
        void LoadObjectChanges(ArtefactTemplateHelperTypeDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_artefactTemplateHelperTypeIdProperty, data.ArtefactTemplateHelperTypeId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// Removes the record by id only and does not touch any in-memory object.
        /// </summary>
        [Delete]
        private async Task DataPortal_DeleteAsync(Criteria criteria, [Inject] IArtefactTemplateHelperTypeRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            await repository.DeleteAsync(criteria.ArtefactTemplateHelperTypeId);
        }

        #endregion

        #region Criteria

        /// <summary>
        /// Serializable criteria that carry the id across the data portal. CSLA matches it to the
        /// Fetch and Delete methods that take a Criteria.
        /// </summary>
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            private static readonly PropertyInfo<int> _artefactTemplateHelperTypeIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateHelperTypeId));

            #region Business Properties

            public int ArtefactTemplateHelperTypeId
            {
                get { return ReadProperty(_artefactTemplateHelperTypeIdProperty); }
                private set { LoadProperty(_artefactTemplateHelperTypeIdProperty, value); }
            }

            #endregion

            #region Constructors


            /// <summary>
            /// Gives the serializer a parameterless constructor to rebuild the criteria.
            /// </summary>
            public Criteria()
            { }

            public Criteria(int artefactTemplateHelperTypeId)
            {
                ArtefactTemplateHelperTypeId = artefactTemplateHelperTypeId;
            }

            #endregion

        }

        #endregion

    }
}
