/*
 * Editable root for one language: its code, name, separators, parameter template, operator
 * strings, audit fields and a child list of data type conversions. Static factories create, fetch
 * or delete through the CSLA data portal. The portal dispatches these to the [Create], [Fetch],
 * [Insert], [Update] and [Delete] methods, which talk to an injected ILanguageRepository. Saving
 * and deleting both await LanguageList.ClearCacheAsync after the data portal call. Insert and
 * update copy the fields into a LanguageDTO with LoadDTO, then copy back only the id and
 * timestamps the repository returns. They then update the children inside the same transaction
 * scope.
 */
using Csla;
using CalneDor.Validation.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using CalneDor.Core.Languages.DataAccess;

namespace CalneDor.Core.Languages
{
    /// <summary>
    /// BusinessBase tracks dirty and valid state and runs rules on each SetProperty, so the public
    /// setters below mark the object dirty and re-check that property's rules.
    /// </summary>
    [Serializable]
    public class LanguageEdit : BusinessBase<LanguageEdit>
    {
        #region Properties

        private static readonly PropertyInfo<int> _languageIdProperty = RegisterProperty<int>(nameof(LanguageId));
        private static readonly PropertyInfo<string> _languageCodeProperty = RegisterProperty<string>(nameof(LanguageCode));
        private static readonly PropertyInfo<string> _languageNameProperty = RegisterProperty<string>(nameof(LanguageName));
        private static readonly PropertyInfo<string> _parameterSeparatorProperty = RegisterProperty<string>(nameof(ParameterSeparator));
        private static readonly PropertyInfo<string> _objectToPropertySeparatorProperty = RegisterProperty<string>(nameof(ObjectToPropertySeparator));
        private static readonly PropertyInfo<string> _parameterDefinitionTemplateProperty = RegisterProperty<string>(nameof(ParameterDefinitionTemplate));
        private static readonly PropertyInfo<string> _logicalANDOperatorProperty = RegisterProperty<string>(nameof(LogicalANDOperator));
        private static readonly PropertyInfo<string> _logicalOROperatorProperty = RegisterProperty<string>(nameof(LogicalOROperator));
        private static readonly PropertyInfo<string> _equalityOperatorProperty = RegisterProperty<string>(nameof(EqualityOperator));
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
        /// <summary>
        /// The conversions child is registered like any other property, so the field manager
        /// includes it in this object's dirty and valid state and passes it to UpdateChildren on
        /// save.
        /// </summary>
        private static readonly PropertyInfo<DataTypeConversionEdits> _dataTypeConversionsProperty = RegisterProperty<DataTypeConversionEdits>(nameof(DataTypeConversions));

        /// <summary>
        /// Gets the Language Id property.
        /// </summary>
        public int LanguageId
        {
            // No setter: the id is loaded from the repository on fetch and from the returned DTO
            // after insert, and is 0 on a newly created object.
            get { return GetProperty(_languageIdProperty); }
        }
        /// <summary>
        /// Gets or Sets the Language Code property.
        /// </summary>
        [Required]
        [MaxLength(50)]
        [CharacterSet("LatinAlphanumeric")]
        public string LanguageCode
        {
            // These attributes become validation rules through the base AddBusinessRules; a value
            // longer than 50 characters or left empty breaks a rule, and the object is then
            // invalid.
            get { return GetProperty(_languageCodeProperty); }
            set { SetProperty(_languageCodeProperty, value); }
        }
        /// <summary>
        /// Gets or Sets the Language Name property.
        /// </summary>
        [Required]
        [MaxLength(100)]
        public string LanguageName
        {
            get { return GetProperty(_languageNameProperty); }
            set { SetProperty(_languageNameProperty, value); }
        }
        /// <summary>
        /// Gets or Sets the Parameter Separator property.
        /// </summary>
        [Required]
        [MaxLength(10)]
        [CharacterSet("LatinFreeText")]
        public string ParameterSeparator
        {
            get { return GetProperty(_parameterSeparatorProperty); }
            set { SetProperty(_parameterSeparatorProperty, value); }
        }
        /// <summary>
        /// Gets or Sets the Object To Property Separator property.
        /// </summary>
        [Required]
        [MaxLength(10)]
        [CharacterSet("LatinFreeText")]
        public string ObjectToPropertySeparator
        {
            get { return GetProperty(_objectToPropertySeparatorProperty); }
            set { SetProperty(_objectToPropertySeparatorProperty, value); }
        }
        /// <summary>
        /// Gets or Sets the Parameter Definition Template property.
        /// </summary>
        [Required]
        [MaxLength(250)]
        public string ParameterDefinitionTemplate
        {
            get { return GetProperty(_parameterDefinitionTemplateProperty); }
            set { SetProperty(_parameterDefinitionTemplateProperty, value); }
        }
        /// <summary>
        /// Gets or Sets the Logical AND Operator property.
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string LogicalANDOperator
        {
            get { return GetProperty(_logicalANDOperatorProperty); }
            set { SetProperty(_logicalANDOperatorProperty, value); }
        }
        /// <summary>
        /// Gets or Sets the Logical OR Operator property.
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string LogicalOROperator
        {
            get { return GetProperty(_logicalOROperatorProperty); }
            set { SetProperty(_logicalOROperatorProperty, value); }
        }
        /// <summary>
        /// Gets or Sets the Equality Operator property.
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string EqualityOperator
        {
            get { return GetProperty(_equalityOperatorProperty); }
            set { SetProperty(_equalityOperatorProperty, value); }
        }
        /// <summary>
        /// Gets the Created At property.
        /// </summary>
        [Required]
        public DateTime CreatedAt
        {
            // CreatedAt and UpdatedAt have only getters; they are set at create time and then
            // replaced by whatever the repository returns from insert or update.
            get { return GetProperty(_createdAtProperty); }
        }
        /// <summary>
        /// Gets or Sets the Created By property.
        /// </summary>
        [Required]
        public string CreatedBy
        {
            get { return GetProperty(_createdByProperty); }
            set { SetProperty(_createdByProperty, value); }
        }
        /// <summary>
        /// Gets the Updated At property.
        /// </summary>
        [Required]
        public DateTime UpdatedAt
        {
            get { return GetProperty(_updatedAtProperty); }
        }
        /// <summary>
        /// Gets or Sets the Updated By property.
        /// </summary>
        [Required]
        public string UpdatedBy
        {
            get { return GetProperty(_updatedByProperty); }
            set { SetProperty(_updatedByProperty, value); }
        }
        /// <summary>
        /// Gets the Data Type Conversion List child property.
        /// </summary>
        public DataTypeConversionEdits DataTypeConversions
        {
            get { return GetProperty(_dataTypeConversionsProperty); }
            // The private setter keeps callers from swapping out the child list; the data access
            // methods attach it through LoadProperty instead.
            private set { SetProperty(_dataTypeConversionsProperty, value); }
        }

        /// <summary>
        /// Runs the normal CSLA save, which routes to insert, update or delete, and then awaits
        /// LanguageList.ClearCacheAsync. If the base save throws, the cache call is skipped.
        /// Callers should keep the returned instance in place of this one, since the data portal
        /// can hand back a different object.
        /// </summary>
        protected override async Task<LanguageEdit> SaveAsync(bool forceUpdate, object userState, bool isSync)
        {
            var result = await base.SaveAsync(forceUpdate, userState, isSync);
            await LanguageList.ClearCacheAsync();

            return result;
        }
        #endregion
        #region Factory Methods

        /// <summary>
        /// The private constructor forces creation through the factories, so every instance passes
        /// through a data portal method.
        /// </summary>
        private LanguageEdit() { }

        public static async Task<LanguageEdit> NewLanguageEditAsync()
        {
            // CreateAsync runs DataPortal_CreateAsync, which is RunLocal, so a new object is built
            // on the calling side with defaults and no repository call.
            return await DataPortal.CreateAsync<LanguageEdit>();
        }

        public static async Task<LanguageEdit> GetLanguageEditAsync(int languageId)
        {
            var criteria = new Criteria(languageId);
            return await DataPortal.FetchAsync<LanguageEdit>(criteria);
        }
        /// <summary>
        /// Deletes by id without fetching the object first, through DataPortal_DeleteAsync, then
        /// awaits LanguageList.ClearCacheAsync, as a save does; the cache call is skipped if the
        /// delete throws.
        /// </summary>
        public static async Task DeleteLanguageEditAsync(int languageId)
        {
            var criteria = new Criteria(languageId);
            await DataPortal.DeleteAsync<LanguageEdit>(criteria);
            await LanguageList.ClearCacheAsync();
        }


        #endregion
        #region Business Rules

        /// <summary>
        /// The base implementation is what registers the data-annotation attributes on the
        /// properties as rules; removing this call would drop the Required and MaxLength checks.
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
            // The same "Users" role check covers all four actions, so a caller outside that role
            // can't get, create, edit or delete a language.
            BusinessRules.AddRule(typeof(LanguageEdit), new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.GetObject, "Users"));
            BusinessRules.AddRule(typeof(LanguageEdit), new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.CreateObject, "Users"));
            BusinessRules.AddRule(typeof(LanguageEdit), new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.EditObject, "Users"));
            BusinessRules.AddRule(typeof(LanguageEdit), new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.DeleteObject, "Users"));
        }

        #endregion
        #region Criteria
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            public Criteria() { }

            public Criteria(int languageId)
            {
                LanguageId = languageId;
            }

            private static readonly PropertyInfo<int> _languageIdProperty = RegisterProperty<int>(nameof(LanguageId));
            public int LanguageId
            {
                get { return ReadProperty(_languageIdProperty); }
                private set { LoadProperty(_languageIdProperty, value); }
            }
        }
        #endregion

        #region Data Access

        /// <summary>
        /// RunLocal keeps creation on the client, so no repository is injected here. Only the
        /// separators and the parameter template get defaults; code, name and the three operators
        /// start null.
        /// </summary>
        [Create]
        [RunLocal]
        private async Task DataPortal_CreateAsync()
        {
            // BypassPropertyChecks suppresses rule runs and authorization while the defaults are
            // loaded, so rules run once at the end instead of once per field.
            using (BypassPropertyChecks)
            {
                LoadProperty(_parameterSeparatorProperty, ", ");
                LoadProperty(_objectToPropertySeparatorProperty, ".");
                LoadProperty(_parameterDefinitionTemplateProperty, "{{typeName}} {{parameterName}}");
                // The audit names come from the current user; if there is no user or identity,
                // they load as null, which breaks the Required rule on CreatedBy and UpdatedBy.
                LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
                LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
                // DateTime.Now is local time, read twice, so the two timestamps can differ by a
                // few ticks.
                LoadProperty(_createdAtProperty, DateTime.Now);
                LoadProperty(_updatedAtProperty, DateTime.Now);
                DataTypeConversionEdits child = await DataPortal.CreateChildAsync<DataTypeConversionEdits>();
                LoadProperty(_dataTypeConversionsProperty, child);

            }
            // Rules are checked after the bypass block so a new object starts with its broken
            // rules visible. For example, it is invalid until LanguageCode, LanguageName and the
            // three operators are filled in.
            BusinessRules.CheckRules();
        }

        [Fetch]
        private async Task DataPortal_FetchAsync(Criteria criteria, [Inject] ILanguageRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));
            var data = await repository.FetchAsync(criteria.LanguageId);
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// Loads every scalar column under BypassPropertyChecks so no rule or dirty tracking fires.
        /// It then fetches the conversions child by LanguageId and finally checks rules, so bad
        /// stored data shows as broken rules.
        /// </summary>
        private async Task LoadObjectAsync(LanguageDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_languageIdProperty, data.LanguageId);
                LoadProperty(_languageCodeProperty, data.LanguageCode);
                LoadProperty(_languageNameProperty, data.LanguageName);
                LoadProperty(_parameterSeparatorProperty, data.ParameterSeparator);
                LoadProperty(_objectToPropertySeparatorProperty, data.ObjectToPropertySeparator);
                LoadProperty(_parameterDefinitionTemplateProperty, data.ParameterDefinitionTemplate);
                LoadProperty(_logicalANDOperatorProperty, data.LogicalANDOperator);
                LoadProperty(_logicalOROperatorProperty, data.LogicalOROperator);
                LoadProperty(_equalityOperatorProperty, data.EqualityOperator);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_createdByProperty, data.CreatedBy);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
                LoadProperty(_updatedByProperty, data.UpdatedBy);

                DataTypeConversionEdits child = await DataPortal.FetchChildAsync<DataTypeConversionEdits>(data.LanguageId);
                LoadProperty(_dataTypeConversionsProperty, child);
            }
            BusinessRules.CheckRules();
        }

        /// <summary>
        /// TransactionScope with ReadCommitted wraps the insert and all child updates;
        /// TransactionScopeAsyncFlowOption.Enabled lets the scope flow across the awaits, so an
        /// exception in any step rolls back the whole save.
        /// </summary>
        [Insert]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, System.Transactions.TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_InsertAsync([Inject] ILanguageRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));
            var data = LoadDTO();
            // The null-forgiving operator only silences the nullable warning; if the repository
            // returns null, LoadObjectChanges throws when it reads the DTO.
            data = (await repository.InsertAsync(data))!;
            LoadObjectChanges(data);
            // Children are updated only after the new id is loaded, so they see this object with
            // its stored id. For example, a new language goes in with LanguageId 0, comes back as
            // 42, and the conversions are saved under 42.
            FieldManager.UpdateChildren(this);
        }

        [Update]
        [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, System.Transactions.TransactionScopeAsyncFlowOption.Enabled)]
        private async Task DataPortal_UpdateAsync([Inject] ILanguageRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));
            // IsSelfDirty ignores child changes, so when only conversions were edited the language
            // row is not rewritten and its UpdatedAt is not refreshed, but UpdateChildren still
            // runs.
            if (IsSelfDirty)
            {
                var data = LoadDTO();
                data = (await repository.UpdateAsync(data))!;
                LoadObjectChanges(data);
            }
            FieldManager.UpdateChildren(this);
        }

        /// <summary>
        /// ReadProperty reads each value without authorization checks. The DTO carries only this
        /// object's own fields; children are saved separately through UpdateChildren.
        /// </summary>
        private LanguageDTO LoadDTO()
        {
            var data = new LanguageDTO();

            data.LanguageId = ReadProperty(_languageIdProperty);
            data.LanguageCode = ReadProperty(_languageCodeProperty);
            data.LanguageName = ReadProperty(_languageNameProperty);
            data.ParameterSeparator = ReadProperty(_parameterSeparatorProperty);
            data.ObjectToPropertySeparator = ReadProperty(_objectToPropertySeparatorProperty);
            data.ParameterDefinitionTemplate = ReadProperty(_parameterDefinitionTemplateProperty);
            data.LogicalANDOperator = ReadProperty(_logicalANDOperatorProperty);
            data.LogicalOROperator = ReadProperty(_logicalOROperatorProperty);
            data.EqualityOperator = ReadProperty(_equalityOperatorProperty);
            data.CreatedAt = ReadProperty(_createdAtProperty);
            data.CreatedBy = ReadProperty(_createdByProperty);
            data.UpdatedAt = ReadProperty(_updatedAtProperty);
            data.UpdatedBy = ReadProperty(_updatedByProperty);
            return data;
        }
        /// <summary>
        /// Only the id and the two timestamps are copied back; every other field keeps the value
        /// the user entered, even if the repository changed it while saving.
        /// </summary>
        private void LoadObjectChanges(LanguageDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(_languageIdProperty, data.LanguageId);
                LoadProperty(_createdAtProperty, data.CreatedAt);
                LoadProperty(_updatedAtProperty, data.UpdatedAt);
            }
        }

        /// <summary>
        /// The repository delete is called with only the id; it runs without a transaction
        /// attribute, and nothing on the object is read or cleared.
        /// </summary>
        [Delete]
        private async Task DataPortal_DeleteAsync(Criteria criteria, [Inject] ILanguageRepository repository)
        {
            if (repository == null) throw new ArgumentNullException(nameof(repository));
            await repository.DeleteAsync(criteria.LanguageId);
        }

        #endregion
    }
}
