/*
 * Ties a coding standard to a language and repeats the language's code and name. For each of four
 * kinds of name (class-level fields, class-level properties, method parameters and local
 * variables) it holds a pair: a naming convention identifier, short like NamingConventionDTO's
 * key, and a naming template. Audit stamps close the record.
 */
using System;

namespace CalneDor.Core.Languages.DataAccess
{
    [Serializable]
    public class LanguageConfigurationDTO
    {
        public int LanguageConfigurationId { get; set; }

        public int CodingStandardId { get; set; }

        public int LanguageId { get; set; }

        public string LanguageCode { get; set; }

        public string LanguageName { get; set; }

        /// <summary>
        /// The four convention and template pairs share one shape: a short convention identifier
        /// followed by the template text for that kind of name.
        /// </summary>
        public short ClassLevelFieldConventionId { get; set; }

        public string ClassLevelFieldNamingTemplate { get; set; }

        public short ClassLevelPropertyConventionId { get; set; }

        public string ClassLevelPropertyNamingTemplate { get; set; }

        public short MethodParameterConventionId { get; set; }

        public string MethodParameterNamingTemplate { get; set; }

        public short LocalVariableConventionId { get; set; }

        public string LocalVariableNamingTemplate { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
