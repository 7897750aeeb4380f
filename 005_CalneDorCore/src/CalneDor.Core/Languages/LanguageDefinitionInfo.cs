/*
 * Holds one read-only row of language settings: naming conventions and templates for fields,
 * properties, parameters and locals, plus separators, operators and the language id and code. An
 * instance is only built through the CSLA child data portal. A LanguageDefinitionDTO passes into
 * DataPortal_FetchChildAsync, and LoadObjectAsync copies each value into a registered property. It
 * then makes a second child fetch for the NamingTemplateList that belongs to the same
 * configuration id. After loading, no member changes state, so every getter returns what was
 * loaded.
 */
using Csla;
using CalneDor.Core.Languages.DataAccess;
using System;
using System.Threading.Tasks;

namespace CalneDor.Core.Languages
{
    /// <summary>
    /// Serializable so the object can cross the data portal; ReadOnlyBase exposes no setters, so
    /// the values below can only change through LoadProperty during a fetch.
    /// </summary>
    [Serializable]
    public class LanguageDefinitionInfo : ReadOnlyBase<LanguageDefinitionInfo>
    {
        #region Properties

        /// <summary>
        /// Each PropertyInfo is registered once per type and is the key the field manager uses to
        /// store and find the value; nameof keeps the registered name in step with the public
        /// property if either is renamed.
        /// </summary>
        private static readonly PropertyInfo<int> _languageConfigurationIdProperty = RegisterProperty<int>(nameof(LanguageConfigurationId));
        /// <summary>
        /// The convention properties hold NamingConvention enum values cast from integer ids in the
        /// DTO, while the paired template properties hold the DTO strings unchanged.
        /// </summary>
        private static readonly PropertyInfo<NamingConvention> _classLevelFieldConventionProperty = RegisterProperty<NamingConvention>(nameof(ClassLevelFieldConvention));
        private static readonly PropertyInfo<string> _classLevelFieldNamingTemplateProperty = RegisterProperty<string>(nameof(ClassLevelFieldNamingTemplate));
        private static readonly PropertyInfo<NamingConvention> _classLevelPropertyConventionProperty = RegisterProperty<NamingConvention>(nameof(ClassLevelPropertyConvention));
        private static readonly PropertyInfo<string> _classLevelPropertyNamingTemplateProperty = RegisterProperty<string>(nameof(ClassLevelPropertyNamingTemplate));
        private static readonly PropertyInfo<NamingConvention> _methodParameterConventionProperty = RegisterProperty<NamingConvention>(nameof(MethodParameterConvention));
        private static readonly PropertyInfo<string> _methodParameterNamingTemplateProperty = RegisterProperty<string>(nameof(MethodParameterNamingTemplate));
        private static readonly PropertyInfo<NamingConvention> _localVariableConventionProperty = RegisterProperty<NamingConvention>(nameof(LocalVariableConvention));
        private static readonly PropertyInfo<string> _localVariableNamingTemplateProperty = RegisterProperty<string>(nameof(LocalVariableNamingTemplate));
        /// <summary>
        /// Separators and operators are plain strings taken verbatim from the DTO; no length or
        /// content check is applied here, unlike the editable LanguageEdit.
        /// </summary>
        private static readonly PropertyInfo<string> _parameterSeparatorProperty = RegisterProperty<string>(nameof(ParameterSeparator));
        private static readonly PropertyInfo<string> _objectToPropertySeparatorProperty = RegisterProperty<string>(nameof(ObjectToPropertySeparator));
        private static readonly PropertyInfo<string> _parameterDefinitionTemplateProperty = RegisterProperty<string>(nameof(ParameterDefinitionTemplate));
        private static readonly PropertyInfo<string> _logicalANDOperatorProperty = RegisterProperty<string>(nameof(LogicalANDOperator));
        private static readonly PropertyInfo<string> _logicalOROperatorProperty = RegisterProperty<string>(nameof(LogicalOROperator));
        private static readonly PropertyInfo<string> _equalityOperatorProperty = RegisterProperty<string>(nameof(EqualityOperator));
        private static readonly PropertyInfo<int> _languageIdProperty = RegisterProperty<int>(nameof(LanguageId));
        private static readonly PropertyInfo<string> _languageCodeProperty = RegisterProperty<string>(nameof(LanguageCode));
        private static readonly PropertyInfo<NamingTemplateList> _namingTemplateListProperty = RegisterProperty<NamingTemplateList>(nameof(NamingTemplateList));

        /// <summary>
        /// Gets the Language Configuration Id property.
        /// </summary>
        public int LanguageConfigurationId
        {
            // GetProperty checks CSLA property-level read authorization before it returns the
            // stored value; with no read rule registered, it just returns what LoadObjectAsync
            // loaded.
            get { return GetProperty(_languageConfigurationIdProperty); }
        }
        /// <summary>
        /// Gets the Class Level Field Convention property.
        /// </summary>
        public NamingConvention ClassLevelFieldConvention
        {
            get { return GetProperty(_classLevelFieldConventionProperty); }
        }
        /// <summary>
        /// Gets the Class Level Field Naming Template property.
        /// </summary>
        public string ClassLevelFieldNamingTemplate
        {
            get { return GetProperty(_classLevelFieldNamingTemplateProperty); }
        }
        /// <summary>
        /// Gets the Class Level Property Convention property.
        /// </summary>
        public NamingConvention ClassLevelPropertyConvention
        {
            get { return GetProperty(_classLevelPropertyConventionProperty); }
        }
        /// <summary>
        /// Gets the Class Level Property Naming Template property.
        /// </summary>
        public string ClassLevelPropertyNamingTemplate
        {
            get { return GetProperty(_classLevelPropertyNamingTemplateProperty); }
        }
        /// <summary>
        /// Gets the Method Parameter Convention property.
        /// </summary>
        public NamingConvention MethodParameterConvention
        {
            get { return GetProperty(_methodParameterConventionProperty); }
        }
        /// <summary>
        /// Gets the Method Parameter Naming Template property.
        /// </summary>
        public string MethodParameterNamingTemplate
        {
            get { return GetProperty(_methodParameterNamingTemplateProperty); }
        }
        /// <summary>
        /// Gets the Local Variable Convention property.
        /// </summary>
        public NamingConvention LocalVariableConvention
        {
            get { return GetProperty(_localVariableConventionProperty); }
        }
        /// <summary>
        /// Gets the Local Variable Naming Template property.
        /// </summary>
        public string LocalVariableNamingTemplate
        {
            get { return GetProperty(_localVariableNamingTemplateProperty); }
        }
        /// <summary>
        /// Gets the Parameter Separator property.
        /// </summary>
        public string ParameterSeparator
        {
            get { return GetProperty(_parameterSeparatorProperty); }
        }
        /// <summary>
        /// Gets the Object To Property Separator property.
        /// </summary>
        public string ObjectToPropertySeparator
        {
            get { return GetProperty(_objectToPropertySeparatorProperty); }
        }
        /// <summary>
        /// Gets the Parameter Definition Template property.
        /// </summary>
        public string ParameterDefinitionTemplate
        {
            get { return GetProperty(_parameterDefinitionTemplateProperty); }
        }
        /// <summary>
        /// Gets the Logical AND Operator property.
        /// </summary>
        public string LogicalANDOperator
        {
            get { return GetProperty(_logicalANDOperatorProperty); }
        }
        /// <summary>
        /// Gets the Logical OR Operator property.
        /// </summary>
        public string LogicalOROperator
        {
            get { return GetProperty(_logicalOROperatorProperty); }
        }
        /// <summary>
        /// Gets the Equality Operator property.
        /// </summary>
        public string EqualityOperator
        {
            get { return GetProperty(_equalityOperatorProperty); }
        }
        /// <summary>
        /// Gets the Language Id property.
        /// </summary>
        public int LanguageId
        {
            get { return GetProperty(_languageIdProperty); }
        }
        /// <summary>
        /// Gets the Language Code property.
        /// </summary>
        public string LanguageCode
        {
            get { return GetProperty(_languageCodeProperty); }
        }
        /// <summary>
        /// Gets the Naming Template property.
        /// </summary>
        public NamingTemplateList NamingTemplateList
        {
            // ReadProperty skips the authorization check that every other getter here makes
            // through GetProperty, so a read rule added for this property would not be enforced.
            get { return ReadProperty(_namingTemplateListProperty); }
        }
        #endregion

        #region Factory Methods

        /// <summary>
        /// The private constructor leaves the data portal as the only way to create instances, so
        /// every instance has gone through DataPortal_FetchChildAsync.
        /// </summary>
        private LanguageDefinitionInfo() { }


        #endregion
        #region Data Access

        /// <summary>
        /// FetchChild marks this as the handler the data portal runs for
        /// DataPortal.FetchChildAsync&lt;LanguageDefinitionInfo&gt;(dto); LanguageDefinitionList
        /// calls it once for each DTO the repository returns.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChildAsync(LanguageDefinitionDTO data)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// LoadProperty writes values straight into the field manager without running rules or
        /// authorization, which is why it is the only way a read-only object can be filled. The
        /// scalar values are loaded first and the child list last.
        /// </summary>
        private async Task LoadObjectAsync(LanguageDefinitionDTO data)
        {
            LoadProperty(_languageConfigurationIdProperty, data.LanguageConfigurationId);
            // The int-to-enum cast does no range check: a stored id of 7 with no matching
            // NamingConvention member still loads as (NamingConvention)7 and only fails later,
            // wherever a switch or lookup expects a defined member.
            LoadProperty(_classLevelFieldConventionProperty, (NamingConvention)data.ClassLevelFieldConventionId);
            LoadProperty(_classLevelFieldNamingTemplateProperty, data.ClassLevelFieldNamingTemplate);
            LoadProperty(_classLevelPropertyConventionProperty, (NamingConvention)data.ClassLevelPropertyConventionId);
            LoadProperty(_classLevelPropertyNamingTemplateProperty, data.ClassLevelPropertyNamingTemplate);
            LoadProperty(_methodParameterConventionProperty, (NamingConvention)data.MethodParameterConventionId);
            LoadProperty(_methodParameterNamingTemplateProperty, data.MethodParameterNamingTemplate);
            LoadProperty(_localVariableConventionProperty, (NamingConvention)data.LocalVariableConventionId);
            LoadProperty(_localVariableNamingTemplateProperty, data.LocalVariableNamingTemplate);
            LoadProperty(_parameterSeparatorProperty, data.ParameterSeparator);
            LoadProperty(_objectToPropertySeparatorProperty, data.ObjectToPropertySeparator);
            LoadProperty(_parameterDefinitionTemplateProperty, data.ParameterDefinitionTemplate);
            LoadProperty(_logicalANDOperatorProperty, data.LogicalANDOperator);
            LoadProperty(_logicalOROperatorProperty, data.LogicalOROperator);
            LoadProperty(_equalityOperatorProperty, data.EqualityOperator);
            LoadProperty(_languageIdProperty, data.LanguageId);
            LoadProperty(_languageCodeProperty, data.LanguageCode);
            // The child list is keyed by LanguageConfigurationId, not LanguageId, so templates
            // follow the configuration row. Each row costs one more data portal fetch, so a list
            // of 20 definitions makes 20 template fetches.
            NamingTemplateList navResult = await DataPortal.FetchChildAsync<NamingTemplateList>(
                data.LanguageConfigurationId);

            // Storing the fetched list through LoadProperty makes it this object's child value,
            // which the NamingTemplateList getter then returns through ReadProperty.
            LoadProperty(_namingTemplateListProperty, navResult);
        }

        #endregion
    }
}
