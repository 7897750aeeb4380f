using System;
using System.Collections.Generic;
using CalneDor.Core.CodeGen;

namespace CalneDor.Core.Converters
{
	public static class FieldNameConverter
	{
		/// <summary>
		/// Converts the name of a <see cref="Field"/> to the agreed standard format for a class level field name.
		/// </summary>
		/// <param name="generationContext">Generation context.</param>
		/// <param name="field">Field to be converted.</param>
		/// <returns>String representing a class level property name.</returns>
		public static string ToClassLevelFieldName(GenerationContext generationContext, Field field)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));
			if (field == null)
				throw new ArgumentNullException(nameof(field));
			return NameConverter.ToClassLevelFieldName(generationContext, field.FieldName);
		}

		/// <summary>
		/// Converts the name of a <see cref="Field"/> to the agreed standard format for a class level property name.
		/// </summary>
		/// <param name="generationContext">Generation context.</param>
		/// <param name="field">Field to be converted.</param>
		/// <returns>String representing a class level property name.</returns>
		public static string ToClassLevelPropertyName(GenerationContext generationContext, Field field)
		{
			if (generationContext == null) 
				throw new ArgumentNullException(nameof(generationContext));
			if (field == null) 
				throw new ArgumentNullException(nameof(field));
			return NameConverter.ToClassLevelPropertyName(generationContext, field.FieldName);
		}

		/// <summary>
		/// Converts the name of a <see cref="Field"/> to the agreed standard format for a method parameter name.
		/// </summary>
		/// <param name="generationContext">Generation context.</param>
		/// <param name="field">Field to be converted.</param>
		/// <returns>String representing a method parameter name.</returns>
		public static string ToMethodParameterName(GenerationContext generationContext, Field field)
		{
			if (generationContext == null) 
				throw new ArgumentNullException(nameof(generationContext));
			if (field == null) 
				throw new ArgumentNullException(nameof(field));
			return NameConverter.ToMethodParameterName(generationContext, field.FieldName);
		}

		/// <summary>
		/// Converts the name of a <see cref="Field"/> to the agreed standard format for a local variable name.
		/// </summary>
		/// <param name="generationContext">Generation context.</param>
		/// <param name="field">Field to be converted.</param>
		/// <returns>String representing a local variable property name.</returns>
		public static string ToLocalVariableName(GenerationContext generationContext, Field field)
		{
			if (generationContext == null) 
				throw new ArgumentNullException(nameof(generationContext));
			if (field == null) 
				throw new ArgumentNullException(nameof(field));
			return NameConverter.ToLocalVariableName(generationContext, field.FieldName);
		}

		/// <summary>
		/// Converts the supplied <see cref="Field"/> instance to a fully formatted method parameter definition.
		/// </summary>
		/// <param name="generationContext">Generation context.</param>
		/// <param name="field">Field to generate a parameter definition for.</param>
		/// <returns>Fully formatted method parameter definition.</returns>
		public static string ToMethodParameterDefinition(GenerationContext generationContext, Field field)
		{
			if (generationContext == null) 
				throw new ArgumentNullException(nameof(generationContext));
			if (field == null) 
				throw new ArgumentNullException(nameof(field));

			var tokens = new Dictionary<string, string>
			{
				["typeName"] = DataTypeConverter.GetTypeName(generationContext, field),
				["parameterName"] = ToMethodParameterName(generationContext, field)
			};
			var result = Tokeniser.Replace(
				generationContext.PrimaryLanguageDefinition.ParameterDefinitionTemplate,
				tokens);
			return result;
		}
	}
}
