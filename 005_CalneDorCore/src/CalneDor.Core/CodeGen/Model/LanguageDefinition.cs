/*
 * Describes how generated code is spelled for one target language: a data type converter, the
 * naming convention and naming template for fields, properties, parameters and locals, and the
 * separators and operators to emit. Every value starts with a default and can be overwritten per
 * language.
 */
using CalneDor.Core.Converters;
using System.Collections.Generic;

namespace CalneDor.Core
{
    public class LanguageDefinition
    {
        public IDataTypeConverter DataTypeConverter { get; set; }

        public NamingConvention ClassLevelFieldConvention { get; set; } = NamingConvention.LowerCamelCase;
        /// <summary>
        /// Templates use the {{token}} form that Tokeniser.Replace fills; with name replaced by
        /// "orderId", this one gives "_orderId".
        /// </summary>
        public string ClassLevelFieldNamingTemplate { get; set; } = "_{{name}}";

        public NamingConvention ClassLevelPropertyConvention { get; set; } = NamingConvention.UpperCamelCase;
        public string ClassLevelPropertyNamingTemplate { get; set; } = "{{name}}";

        public NamingConvention MethodParameterConvention { get; set; } = NamingConvention.LowerCamelCase;
        public string MethodParameterNamingTemplate { get; set; } = "{{name}}";

        public NamingConvention LocalVariableConvention { get; set; } = NamingConvention.LowerCamelCase;
        public string LocalVariableNamingTemplate { get; set; } = "{{name}}";

        public string ParameterSeparator { get; set; } = ", ";
        public string ObjectToPropertySeparator { get; set; } = ".";

        public string ParameterDefinitionTemplate { get; set; } = "{{typeName}} {{parameterName}}";

        public string LogicalANDOperator { get; set; } = "AND";
        public string LogicalOROperator { get; set; } = "OR";

        public string EqualityOperator { get; set; } = "=";

        /// <summary>
        /// The setter is private, so callers can add entries but cannot swap the dictionary itself.
        /// </summary>
        public IDictionary<string, string> NamingTemplates { get; private set; } = new Dictionary<string, string>();
    }
}
