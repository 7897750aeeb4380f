/*
 * Carries a language definition's settings as plain get/set properties with no logic or
 * validation.
 */
namespace CalneDor.Core.Languages.DataAccess
{
    [System.Serializable]
    public class LanguageDefinitionDTO
    {
		public int LanguageConfigurationId { get; set; }
		/// <summary>
		/// Each naming context is a pair of a short convention id, the same type as
		/// NamingConventionInfo.NamingConventionId, and a template string. The four contexts are
		/// class field, class property, method parameter and local variable.
		/// </summary>
		public short ClassLevelFieldConventionId { get; set; }
		public string ClassLevelFieldNamingTemplate { get; set; }
		public short ClassLevelPropertyConventionId { get; set; }
		public string ClassLevelPropertyNamingTemplate { get; set; }
		public short MethodParameterConventionId { get; set; }
		public string MethodParameterNamingTemplate { get; set; }
		public short LocalVariableConventionId { get; set; }
		public string LocalVariableNamingTemplate { get; set; }
		public string ParameterSeparator { get; set; }
		public string ObjectToPropertySeparator { get; set; }
		public string ParameterDefinitionTemplate { get; set; }
		public string LogicalANDOperator { get; set; }
		public string LogicalOROperator { get; set; }
		public string EqualityOperator { get; set; }
        public int LanguageId {get; set;}
        public string LanguageCode {get; set;}
	}
}
