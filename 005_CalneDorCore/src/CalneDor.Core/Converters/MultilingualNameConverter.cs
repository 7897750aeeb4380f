using System;
using JetBrains.Annotations;

namespace CalneDor.Core.Converters
{
	/// <summary>
	/// Converters property names from the user entered text to the format required for their use within code.
	/// This version is the multilingual version of <see cref="NameConverter"/>, which allows you to specify the
	/// language you are intending to convert names for.
	/// </summary>
	public static class MultilingualNameConverter
	{
		/// <summary>
		/// Converts the supplied determines the ideal form for a class level property. Eg, (private stringMyProperty=null;)
		/// </summary>
		/// <param name="generationContext">Generation context.</param>
		/// <param name="languageCode">Language code to use when retrieving settings.</param>
		/// <param name="propertyName">Name of property being converted.</param>
		/// <returns></returns>
		public static string ToClassLevelFieldName(
			[NotNull] GenerationContext generationContext, 
			[NotNull] string languageCode,
			[CanBeNull] string propertyName)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));
			if (languageCode == null) 
				throw new ArgumentNullException(nameof(languageCode));
			var languageDefinition = generationContext.GetLanguageDefinition(languageCode);
			
			var namingConvention = languageDefinition.ClassLevelFieldConvention;
			var namingTemplate = languageDefinition.ClassLevelFieldNamingTemplate;

			return NameConverter.ToTemplatedName(propertyName, namingConvention, "name", namingTemplate);
		}

		/// <summary>
		/// Converts the supplied determines the ideal form for a class level property.
		/// </summary>
		/// <param name="generationContext">Generation context.</param>
		/// <param name="languageCode">Language code to use when retrieving settings.</param>
		/// <param name="propertyName">Name of property being converted.</param>
		/// <returns></returns>
		public static string ToClassLevelPropertyName(
			[NotNull] GenerationContext generationContext, 
			[NotNull] string languageCode,
			[CanBeNull] string propertyName)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));
			if (languageCode == null) 
				throw new ArgumentNullException(nameof(languageCode));
			var languageDefinition = generationContext.GetLanguageDefinition(languageCode);

			var namingConvention = languageDefinition.ClassLevelPropertyConvention;
			var namingTemplate = languageDefinition.ClassLevelPropertyNamingTemplate;

			return NameConverter.ToTemplatedName(propertyName, namingConvention, "name", namingTemplate);
		}

		/// <summary>
		/// Converts the supplied property name to the ideal naming convention for a method parameter.
		/// </summary>
		/// <param name="generationContext">Generation context.</param>
		/// <param name="languageCode">Language code to use when retrieving settings.</param>
		/// <param name="propertyName">Name of property being converted.</param>
		/// <returns></returns>
		public static string ToMethodParameterName(
			[NotNull] GenerationContext generationContext, 
			[NotNull] string languageCode,
			[CanBeNull] string propertyName)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));
			if (languageCode == null) 
				throw new ArgumentNullException(nameof(languageCode));

			var languageDefinition = generationContext.GetLanguageDefinition(languageCode);

			var namingConvention = languageDefinition.MethodParameterConvention;
			var namingTemplate = languageDefinition.MethodParameterNamingTemplate;

			return NameConverter.ToTemplatedName(propertyName, namingConvention, "name", namingTemplate);
		}

		/// <summary>
		/// Converts the supplied property name to the ideal naming convention for a local variable.
		/// </summary>
		/// <param name="generationContext">Generation context.</param>
		/// <param name="languageCode">Language code to use when retrieving settings.</param>
		/// <param name="propertyName">Name of property being converted.</param>
		/// <returns></returns>
		public static string ToLocalVariableName(
			[NotNull] GenerationContext generationContext, 
			[NotNull] string languageCode,
			[CanBeNull] string propertyName)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));
			if (languageCode == null) 
				throw new ArgumentNullException(nameof(languageCode));

			var languageDefinition = generationContext.GetLanguageDefinition(languageCode);

			var namingConvention = languageDefinition.LocalVariableConvention;
			var namingTemplate = languageDefinition.LocalVariableNamingTemplate;

			return NameConverter.ToTemplatedName(propertyName, namingConvention, "name", namingTemplate);
		}
	}
}
