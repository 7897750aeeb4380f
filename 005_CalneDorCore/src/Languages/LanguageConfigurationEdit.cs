/*
 * Holds one language's naming settings within a coding standard as an editable child object. For
 * each of class fields, class properties, method parameters and local variables it keeps a
 * convention id and a naming template, plus audit fields and a NamingTemplateEdits child list. The
 * CSLA child data portal either creates it with defaults or loads it from a
 * LanguageConfigurationDTO. Later it inserts, updates or deletes it, passing a CodingStandardEdit
 * parent and an injected repository. Insert and update both map the object to a DTO with LoadDTO,
 * write it, and copy back the id and timestamps the repository returns. They then cascade the save
 * to the child list.
 */
using System;
using System.Threading.Tasks;

using Csla;
using Csla.Rules.CommonRules;
using CalneDor.Core.Languages.DataAccess;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Csla.Rules;

namespace CalneDor.Core.Languages
{
    [Serializable]
    public class LanguageConfigurationEdit : BusinessBase<LanguageConfigurationEdit>
    {
        // Properties ******************************************************************************************************************
        public static readonly PropertyInfo<int> LanguageConfigurationIdProperty = RegisterProperty<int>(nameof(LanguageConfigurationId));
        /// <summary>
        /// Read-only to callers; it is set only from fetched data and from the repository's result
        /// after insert or update.
        /// </summary>
        public int LanguageConfigurationId => GetProperty(LanguageConfigurationIdProperty);

        public static readonly PropertyInfo<int> CodingStandardIdProperty = RegisterProperty<int>(nameof(CodingStandardId));
        /// <summary>
        /// Create does not set it; the insert method copies it from the parent CodingStandardEdit
        /// just before writing.
        /// </summary>
        public int CodingStandardId
        {
            get => GetProperty(CodingStandardIdProperty);
            set => SetProperty(CodingStandardIdProperty, value);
        }

        public static readonly PropertyInfo<int> LanguageIdProperty = RegisterProperty<int>(nameof(LanguageId));
        /// <summary>
        /// Setting it triggers the rule added in AddBusinessRules, which takes this property as
        /// input and writes the language code and name properties.
        /// </summary>
        public int LanguageId
        {
            get => GetProperty(LanguageIdProperty);
            set => SetProperty(LanguageIdProperty, value);
        }

        // Language Code ********************************
        public static readonly PropertyInfo<string> LanguageCodeProperty = RegisterProperty<string>(nameof(LanguageCode));
        /// <summary>
        /// No public setter; it is read from the DTO on fetch and otherwise changes only through
        /// the rule wired to LanguageId.
        /// </summary>
        public string LanguageCode => GetProperty(LanguageCodeProperty);

        // Language Name ********************************
        public static readonly PropertyInfo<string> LanguageNameProperty = RegisterProperty<string>(nameof(LanguageName));
        public string LanguageName => GetProperty(LanguageNameProperty);

        public static readonly PropertyInfo<short> ClassLevelFieldConventionIdProperty = RegisterProperty<short>(nameof(ClassLevelFieldConventionId));
        /// <summary>
        /// Holds a NamingConvention value stored as a short; create starts it at LowerCamelCase.
        /// </summary>
        public short ClassLevelFieldConventionId
        {
            get => GetProperty(ClassLevelFieldConventionIdProperty);
            set => SetProperty(ClassLevelFieldConventionIdProperty, value);
        }

        public static readonly PropertyInfo<string> ClassLevelFieldNamingTemplateProperty = RegisterProperty<string>(nameof(ClassLevelFieldNamingTemplate));
        /// <summary>
        /// Required and limited to 250 characters. These attributes act as rules, which run on
        /// SetProperty and in the CheckRules calls at the end of create and fetch.
        /// </summary>
        [Required, MaxLength(250)]
        public string ClassLevelFieldNamingTemplate
        {
            get => GetProperty(ClassLevelFieldNamingTemplateProperty);
            set => SetProperty(ClassLevelFieldNamingTemplateProperty, value);
        }

        public static readonly PropertyInfo<short> ClassLevelPropertyConventionIdProperty = RegisterProperty<short>(nameof(ClassLevelPropertyConventionId));
        /// <summary>
        /// Create starts this one at UpperCamelCase, unlike the other three conventions, which
        /// start at LowerCamelCase.
        /// </summary>
        public short ClassLevelPropertyConventionId
        {
            get => GetProperty(ClassLevelPropertyConventionIdProperty);
            set => SetProperty(ClassLevelPropertyConventionIdProperty, value);
        }

        public static readonly PropertyInfo<string> ClassLevelPropertyNamingTemplateProperty = RegisterProperty<string>(nameof(ClassLevelPropertyNamingTemplate));
        [Required, MaxLength(250)]
        public string ClassLevelPropertyNamingTemplate
        {
            get => GetProperty(ClassLevelPropertyNamingTemplateProperty);
            set => SetProperty(ClassLevelPropertyNamingTemplateProperty, value);
        }

        public static readonly PropertyInfo<short> MethodParameterConventionIdProperty = RegisterProperty<short>(nameof(MethodParameterConventionId));
        public short MethodParameterConventionId
        {
            get => GetProperty(MethodParameterConventionIdProperty);
            set => SetProperty(MethodParameterConventionIdProperty, value);
        }

        public static readonly PropertyInfo<string> MethodParameterNamingTemplateProperty = RegisterProperty<string>(nameof(MethodParameterNamingTemplate));
        [Required, MaxLength(250)]
        public string MethodParameterNamingTemplate
        {
            get => GetProperty(MethodParameterNamingTemplateProperty);
            set => SetProperty(MethodParameterNamingTemplateProperty, value);
        }

        public static readonly PropertyInfo<short> LocalVariableConventionIdProperty = RegisterProperty<short>(nameof(LocalVariableConventionId));
        public short LocalVariableConventionId
        {
            get => GetProperty(LocalVariableConventionIdProperty);
            set => SetProperty(LocalVariableConventionIdProperty, value);
        }

        public static readonly PropertyInfo<string> LocalVariableNamingTemplateProperty = RegisterProperty<string>(nameof(LocalVariableNamingTemplate));
        [Required, MaxLength(250)]
        public string LocalVariableNamingTemplate
        {
            get => GetProperty(LocalVariableNamingTemplateProperty);
            set => SetProperty(LocalVariableNamingTemplateProperty, value);
        }

        // CreatedAt ********************************
        public static readonly PropertyInfo<DateTime> CreatedAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        /// <summary>
        /// Only loaded: create sets it to local time, and the repository's value replaces it after
        /// insert or update.
        /// </summary>
        [Required]
        public DateTime CreatedAt => GetProperty(CreatedAtProperty);


        // CreatedBy ********************************
        public static readonly PropertyInfo<string> CreatedByProperty = RegisterProperty<string>(nameof(CreatedBy));
        [Required]
        public string CreatedBy
        {
            get => GetProperty(CreatedByProperty);
            set => SetProperty(CreatedByProperty, value);
        }


        // UpdatedAt ********************************
        public static readonly PropertyInfo<DateTime> UpdatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        [Required]
        public DateTime UpdatedAt => GetProperty(UpdatedAtProperty);


        // UpdatedBy ********************************
        public static readonly PropertyInfo<string> UpdatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
        [Required]
        public string UpdatedBy
        {
            get => GetProperty(UpdatedByProperty);
            set => SetProperty(UpdatedByProperty, value);
        }

        public static readonly PropertyInfo<NamingTemplateEdits> NamingTemplateEditsProperty = RegisterProperty<NamingTemplateEdits>(nameof(NamingTemplateEdits));
        /// <summary>
        /// Exposed through ReadProperty, so reading it skips the per-property authorization that
        /// GetProperty applies. There is no setter; create and fetch load the list.
        /// </summary>
        public NamingTemplateEdits NamingTemplateEdits
        {
            get => ReadProperty(NamingTemplateEditsProperty);
        }

        // Constructors ******************************************************************************************************************
        private LanguageConfigurationEdit() { /* Require use of factory method */ }

        // Instance Business Rules ******************************************************************************************************************
        protected override void AddBusinessRules()
        {
            // Keeping the base call keeps the rules CSLA builds from the data annotation
            // attributes, such as Required and MaxLength.
            base.AddBusinessRules();
            // Derives LanguageCode and LanguageName from LanguageId, so those two follow whichever
            // id is set.
            BusinessRules.AddRule(new SetLanguageNameAndCodeFromIdRule(LanguageIdProperty, LanguageCodeProperty, LanguageNameProperty));
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
        }

        // Data Access - Create ********************************************************************************************************
        [CreateChild]
        private void DataPortal_Create()
        {
            // Values are loaded with checks bypassed, so no rule or authorization runs per
            // property; the rules run once at the end.
            using (BypassPropertyChecks)
            {
                // Set Default Values for Template
                LoadProperty(ClassLevelFieldNamingTemplateProperty, "{{name}}");
                LoadProperty(ClassLevelPropertyNamingTemplateProperty, "{{name}}");
                LoadProperty(MethodParameterNamingTemplateProperty, "{{name}}");
                LoadProperty(LocalVariableNamingTemplateProperty, "{{name}}");
                // Conventions are stored as short casts of NamingConvention: fields, parameters
                // and locals start as LowerCamelCase and properties as UpperCamelCase.
                LoadProperty(ClassLevelFieldConventionIdProperty, (short)NamingConvention.LowerCamelCase);
                LoadProperty(ClassLevelPropertyConventionIdProperty, (short)NamingConvention.UpperCamelCase);
                LoadProperty(MethodParameterConventionIdProperty, (short)NamingConvention.LowerCamelCase);
                LoadProperty(LocalVariableConventionIdProperty, (short)NamingConvention.LowerCamelCase);

                LoadProperty(CreatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                LoadProperty(CreatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                LoadProperty(CreatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                LoadProperty(CreatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                // At creation the current user is also recorded as the updater.
                LoadProperty(UpdatedByProperty, Csla.ApplicationContext.User?.Identity?.Name);
                // Both timestamps come from separate DateTime.Now calls in local time, so a new
                // object's created and updated times are equal or nearly so.
                LoadProperty(CreatedAtProperty, DateTime.Now);
                LoadProperty(UpdatedAtProperty, DateTime.Now);
                // A child NamingTemplateEdits is created here so a new object already owns a list
                // that later saves can cascade into.
                LoadProperty(NamingTemplateEditsProperty, DataPortal.CreateChild<NamingTemplateEdits>());
            }
            // Runs all rules once, including the language rule and the required and length checks
            // on the templates, so a new object's validity is known at once.
            BusinessRules.CheckRules();
        }
        // Data Access - Fetch ********************************************************************************************************
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(LanguageConfigurationDTO data,
            [Inject] ILanguageConfigurationRepository repository)
        {
            await LoadObjectAsync(data);
        }
        private async Task LoadObjectAsync(LanguageConfigurationDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(LanguageConfigurationIdProperty, data.LanguageConfigurationId);
                LoadProperty(CodingStandardIdProperty, data.CodingStandardId);
                LoadProperty(LanguageIdProperty, data.LanguageId);
                LoadProperty(LanguageCodeProperty, data.LanguageCode);
                LoadProperty(LanguageNameProperty, data.LanguageName);
                LoadProperty(ClassLevelFieldConventionIdProperty, data.ClassLevelFieldConventionId);
                LoadProperty(ClassLevelFieldNamingTemplateProperty, data.ClassLevelFieldNamingTemplate);
                LoadProperty(ClassLevelPropertyConventionIdProperty, data.ClassLevelPropertyConventionId);
                LoadProperty(ClassLevelPropertyNamingTemplateProperty, data.ClassLevelPropertyNamingTemplate);
                LoadProperty(MethodParameterConventionIdProperty, data.MethodParameterConventionId);
                LoadProperty(MethodParameterNamingTemplateProperty, data.MethodParameterNamingTemplate);
                LoadProperty(LocalVariableConventionIdProperty, data.LocalVariableConventionId);
                LoadProperty(LocalVariableNamingTemplateProperty, data.LocalVariableNamingTemplate);
                LoadProperty(CreatedAtProperty, data.CreatedAt);
                LoadProperty(CreatedByProperty, data.CreatedBy);
                LoadProperty(UpdatedAtProperty, data.UpdatedAt);
                LoadProperty(UpdatedByProperty, data.UpdatedBy);

                // The template list is a separate child fetch keyed by this configuration's id
                // from the DTO, so each loaded configuration costs one more fetch.
                var templateChild = await DataPortal.FetchChildAsync<NamingTemplateEdits>(data.LanguageConfigurationId);
                LoadProperty(NamingTemplateEditsProperty, templateChild);
            }
            // Rules run after loading, so stored values that break a template limit appear as
            // broken rules without stopping the fetch.
            BusinessRules.CheckRules();
        }

        // Data Access - Insert ********************************************************************************************************
        [InsertChild]
        private void DataPortal_Insert(CodingStandardEdit parent, [Inject] ILanguageConfigurationRepository repository)
        {
            // The repository comes from dependency injection; without one the save stops before
            // any write.
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // The parent's id is loaded first so the DTO built next carries it. A parent
            // CodingStandardId of 7, for example, is written as the new row's CodingStandardId.
            LoadProperty(CodingStandardIdProperty, parent.CodingStandardId);

            LanguageConfigurationDTO dto = LoadDTO();
            // The returned DTO supplies the id and timestamps that LoadObjectChanges copies back.
            dto = repository.Insert(dto);

            LoadObjectChanges(dto);

            // Children are saved after this row, so they run once this object already holds the id
            // the repository returned.
            FieldManager.UpdateChildren(this);
        }

        // Data Access - Update ********************************************************************************************************
        [UpdateChild]
        private void DataPortal_Update(CodingStandardEdit parent, [Inject] ILanguageConfigurationRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // Only this object's own changes cause a write; when only the child list changed, the
            // repository update is skipped.
            if (this.IsSelfDirty)
            {
                LanguageConfigurationDTO dto = LoadDTO();
                dto = repository.Update(dto);
                LoadObjectChanges(dto);
            }

            // Children are cascaded even when this object itself is unchanged.
            FieldManager.UpdateChildren(this);
        }
        private LanguageConfigurationDTO LoadDTO()
        {
            // Maps the stored fields to a new DTO through ReadProperty, which skips authorization
            // checks; LanguageCode and LanguageName are not part of it.
            return new LanguageConfigurationDTO
            {
                LanguageConfigurationId = ReadProperty(LanguageConfigurationIdProperty),
                CodingStandardId = ReadProperty(CodingStandardIdProperty),
                LanguageId = ReadProperty(LanguageIdProperty),
                ClassLevelFieldConventionId = ReadProperty(ClassLevelFieldConventionIdProperty),
                ClassLevelFieldNamingTemplate = ReadProperty(ClassLevelFieldNamingTemplateProperty),
                ClassLevelPropertyConventionId = ReadProperty(ClassLevelPropertyConventionIdProperty),
                ClassLevelPropertyNamingTemplate = ReadProperty(ClassLevelPropertyNamingTemplateProperty),
                MethodParameterConventionId = ReadProperty(MethodParameterConventionIdProperty),
                MethodParameterNamingTemplate = ReadProperty(MethodParameterNamingTemplateProperty),
                LocalVariableConventionId = ReadProperty(LocalVariableConventionIdProperty),
                LocalVariableNamingTemplate = ReadProperty(LocalVariableNamingTemplateProperty),
                CreatedAt = ReadProperty(CreatedAtProperty),
                CreatedBy = ReadProperty(CreatedByProperty),
                UpdatedAt = ReadProperty(UpdatedAtProperty),
                UpdatedBy = ReadProperty(UpdatedByProperty)
            };
        }
        /// <summary>
        /// Copies back only the id and both timestamps from the repository's result; CreatedBy and
        /// UpdatedBy keep their local values.
        /// </summary>
        private void LoadObjectChanges(LanguageConfigurationDTO data)
        {
            using (BypassPropertyChecks)
            {
                LoadProperty(LanguageConfigurationIdProperty, data.LanguageConfigurationId);
                LoadProperty(CreatedAtProperty, data.CreatedAt);
                LoadProperty(UpdatedAtProperty, data.UpdatedAt);
            }
        }

        // Data Access - Delete ********************************************************************************************************
        [DeleteSelfChild]
        private void DataPortal_DeleteSelf(CodingStandardEdit parent, [Inject] ILanguageConfigurationRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // Deletion uses the stored id alone; no other field is sent to the repository.
            int lcId = ReadProperty(LanguageConfigurationIdProperty);
            repository.Delete(lcId);
        }
    }
}
