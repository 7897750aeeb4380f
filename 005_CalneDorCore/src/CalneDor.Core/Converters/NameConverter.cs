using System;
using System.Collections.Generic;

namespace CalneDor.Core.Converters
{
	/// <summary>
	/// Converters property names from the user entered text to the format required for their use within code.
	/// </summary>
	public static class NameConverter
	{
		/// <summary>
		/// Converts the supplied string value to lower camel case. Eg: "ThisIsAVar" to "thisIsAVar"
		/// </summary>
		/// <param name="valueToConvert">Value to convert to lower camel case.</param>
		/// <returns></returns>
		public static string ToLowerCamelCase(string valueToConvert)
		{
			if (string.IsNullOrWhiteSpace(valueToConvert))
				return string.Empty;
			valueToConvert = valueToConvert.Trim();
			string resultValue = valueToConvert.Substring(0, 1).ToLower();
			if (valueToConvert.Length > 1)
				resultValue += valueToConvert.Substring(1, valueToConvert.Length - 1);
			return resultValue;
		}

		/// <summary>
		/// Converts the supplied string value to upper camel case. Eg: "thisIsAVar" to "ThisIsAVar"
		/// </summary>
		/// <param name="valueToConvert">Value to convert to lower camel case.</param>
		/// <returns></returns>
		public static string ToUpperCamelCase(string valueToConvert)
		{
			if (string.IsNullOrWhiteSpace(valueToConvert))
				return string.Empty;
			valueToConvert = valueToConvert.Trim();
			string resultValue = valueToConvert.Substring(0, 1).ToUpper();
			if (valueToConvert.Length > 1)
				resultValue += valueToConvert.Substring(1, valueToConvert.Length - 1);
			return resultValue;
		}

		/// <summary>
		/// Converts the supplied name to the naming convention specified.
		/// </summary>
		/// <param name="nameToConvert">Name to be converted</param>
		/// <param name="namingConvention">Target naming convention</param>
		/// <returns></returns>
		public static string ToCase(string nameToConvert, NamingConvention namingConvention)
		{
			switch (namingConvention)
			{
				case NamingConvention.LowerCamelCase:
					return ToLowerCamelCase(nameToConvert);

				case NamingConvention.UpperCamelCase:
					return ToUpperCamelCase(nameToConvert);

				default:
					throw new ArgumentOutOfRangeException(
						nameof(namingConvention),
						$"Logic error - Unknown naming convention '{namingConvention}' requested!");
			}
		}

		/// <summary>
		/// Converts the supplied determines the ideal form for a class level property. Eg, (private stringMyProperty=null;)
		/// </summary>
		/// <param name="generationContext">Generation context.</param>
		/// <param name="propertyName">Property being converted.</param>
		/// <returns></returns>
		public static string ToClassLevelFieldName(GenerationContext generationContext, string propertyName)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));
			var namingConvention = generationContext.PrimaryLanguageDefinition.ClassLevelFieldConvention;
			var namingTemplate =
				generationContext.PrimaryLanguageDefinition.ClassLevelFieldNamingTemplate;

			return ToTemplatedName(propertyName, namingConvention, "name", namingTemplate);
		}

		/// <summary>
		/// Converts the supplied determines the ideal form for a class level property.
		/// </summary>
		/// <param name="generationContext">Generation context.</param>
		/// <param name="propertyName">Property being converted.</param>
		/// <returns></returns>
		public static string ToClassLevelPropertyName(GenerationContext generationContext, string propertyName)
		{
			if (generationContext == null) 
				throw new ArgumentNullException(nameof(generationContext));

			var namingConvention = generationContext.PrimaryLanguageDefinition.ClassLevelPropertyConvention;
			var namingTemplate =
				generationContext.PrimaryLanguageDefinition.ClassLevelPropertyNamingTemplate;

			return ToTemplatedName(propertyName, namingConvention, "name", namingTemplate);
		}

		/// <summary>
		/// Converts the supplied property name to the ideal naming convention for a method parameter.
		/// </summary>
		/// <param name="generationContext">Generation context.</param>
		/// <param name="propertyName">Property being converted.</param>
		/// <returns></returns>
		public static string ToMethodParameterName(GenerationContext generationContext, string propertyName)
		{
			if (generationContext == null) 
				throw new ArgumentNullException(nameof(generationContext));

			var namingConvention = generationContext.PrimaryLanguageDefinition.MethodParameterConvention;
			var namingTemplate =
				generationContext.PrimaryLanguageDefinition.MethodParameterNamingTemplate;

			return ToTemplatedName(propertyName, namingConvention, "name", namingTemplate);
		}

		/// <summary>
		/// Converts the supplied property name to the ideal naming convention for a local variable.
		/// </summary>
		/// <param name="generationContext">Generation context.</param>
		/// <param name="propertyName">Property being converted.</param>
		/// <returns></returns>
		public static string ToLocalVariableName(GenerationContext generationContext, string propertyName)
		{
			if (generationContext == null) 
				throw new ArgumentNullException(nameof(generationContext));

			var namingConvention = generationContext.PrimaryLanguageDefinition.LocalVariableConvention;
			var namingTemplate =
				generationContext.PrimaryLanguageDefinition.LocalVariableNamingTemplate;

			return ToTemplatedName(propertyName, namingConvention, "name", namingTemplate);
		}
		
		/// <summary>
		/// Converts the name to the appropriate case and then formats it using the supplied naming template text.
		/// 
		/// Eg, 
		/// NameToConvert: "thisIsaName"
		/// NamingConvention: UpperCamelCase
		/// TokenName: "NAME"
		/// NamingTemplate: "var _{NAME}=null;"
		/// 
		/// Would produce "var _ThisIsaName=null;"
		/// </summary>
		/// <param name="nameToConvert">Name to convert before applying naming template</param>
		/// <param name="namingConvention">Naming convention to use when applying case to the specified name</param>
		/// <param name="tokenName">Token name to be used when replacing the name instance within the naming template.</param>
		/// <param name="namingTemplate">Template to be applied to the result</param>
		/// <returns></returns>
		internal static string ToTemplatedName(string nameToConvert, NamingConvention namingConvention, string tokenName, string namingTemplate)
		{
			if (tokenName == null) 
				throw new ArgumentNullException(nameof(tokenName));
			if (namingTemplate == null) 
				throw new ArgumentNullException(nameof(namingTemplate));

			var tokens = new Dictionary<string, string>
			{

			};
			var resultName = ToCase(nameToConvert, namingConvention);
			tokens.Add(tokenName, resultName);
			resultName = Tokeniser.Replace(namingTemplate, tokens);
			return resultName;
		}
	}
}
