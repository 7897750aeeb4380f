/*
 * Describes one language by its code and name and by the text it uses to write code: separators
 * for parameters and for object-to-property access, a template for defining a parameter, and its
 * logical AND, logical OR and equality operators.
 */
using System;

namespace CalneDor.Core.Languages.DataAccess
{
    [Serializable]
    public class LanguageDTO
    {
        public int LanguageId { get; set; }

        public string LanguageCode { get; set; }

        public string LanguageName { get; set; }

        public string ParameterSeparator { get; set; }

        public string ObjectToPropertySeparator { get; set; }

        public string ParameterDefinitionTemplate { get; set; }

        public string LogicalANDOperator { get; set; }

        public string LogicalOROperator { get; set; }

        public string EqualityOperator { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
