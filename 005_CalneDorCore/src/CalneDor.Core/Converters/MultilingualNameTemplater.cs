using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace CalneDor.Core.Converters
{
	/// <summary>
	/// Converts a name into a templated name in the specified language.
	/// </summary>
	[PublicAPI]
	public static class MultilingualNameTemplater
	{
		/// <summary>
		/// Converts a name into a templated name in the specified language.
		/// Exception will be thrown if the requested namingTemplateCode is not found in the specified language.
		/// </summary>
		/// <param name="generationContext"></param>
		/// <param name="languageCode">Language code</param>
		/// <param name="name">Name to convert</param>
		/// <param name="namingTemplateCode">Naming template code</param>
		/// <returns></returns>
		public static string WithNamingTemplate(
			[NotNull] GenerationContext generationContext,
			[NotNull] string languageCode,
			[CanBeNull] string name,
			[NotNull] string namingTemplateCode)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));
			if (languageCode == null)
				throw new ArgumentNullException(nameof(languageCode));
			if (namingTemplateCode == null)
				throw new ArgumentNullException(nameof(namingTemplateCode));

			// Ensure passed name is not null
			name = name ?? string.Empty;
			
			var useName = new Dictionary<string, string>
			{
				["name"] = name,
				["propertyName"] = name
			};

			var languageDefinition = generationContext.GetLanguageDefinition(languageCode);
			if (!languageDefinition.NamingTemplates.ContainsKey(namingTemplateCode))
				throw new ArgumentOutOfRangeException(
					$"Unknown naming template with code '{namingTemplateCode}' requested!");

			var namingTemplate = languageDefinition.NamingTemplates[namingTemplateCode];
			var returnName = Tokeniser.Replace(namingTemplate, useName);
			return returnName;
		}

		/// <summary>
		/// Converts a name into a templated name in the specified language.
		/// If the naming template code is not found within the language, then a fall back string is used instead.
		/// </summary>
		/// <param name="generationContext"></param>
		/// <param name="languageCode">Language code</param>
		/// <param name="name">Name to convert</param>
		/// <param name="namingTemplateCode">Naming template code</param>
		/// <param name="defaultNamingTemplate">Caller provided default naming template</param>
		/// <returns></returns>
		public static string WithNamingTemplateOrFallback(
			[NotNull] GenerationContext generationContext,
			[NotNull] string languageCode,
			[CanBeNull] string name,
			[NotNull] string namingTemplateCode,
			[NotNull] string defaultNamingTemplate)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));
			if (languageCode == null)
				throw new ArgumentNullException(nameof(languageCode));
			if (namingTemplateCode == null)
				throw new ArgumentNullException(nameof(namingTemplateCode));
			if (defaultNamingTemplate == null)
				throw new ArgumentNullException(nameof(defaultNamingTemplate));

			// Ensure passed name is not null
			name = name ?? string.Empty;
			
			var useName = new Dictionary<string, string>
			{
				["name"] = name,
				["propertyName"] = name,
				["parameterName"] = name
			};

			var namingTemplate = defaultNamingTemplate;
			var languageDefinition = generationContext.GetLanguageDefinition(languageCode);
			if (languageDefinition.NamingTemplates.ContainsKey(namingTemplateCode))
				namingTemplate = languageDefinition.NamingTemplates[namingTemplateCode];
			var returnName = Tokeniser.Replace(namingTemplate, useName);
			return returnName;
		}

		/// <summary>
		/// Converts a name into a templated name in the specified language.
		/// Exception will be thrown if the requested namingTemplateCode is not found in the specified language.
		/// </summary>
		/// <param name="generationContext"></param>
		/// <param name="languageCode">Language code</param>
		/// <param name="tokens">Tokens to include</param>
		/// <param name="namingTemplateCode">Naming template code</param>
		/// <returns></returns>
		public static string WithNamingTemplateAndTokens(
			[NotNull] GenerationContext generationContext,
			[NotNull] string languageCode, 
			[NotNull] IReadOnlyDictionary<string, string> tokens, 
			[NotNull] string namingTemplateCode)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));
			if (languageCode == null) 
				throw new ArgumentNullException(nameof(languageCode));
			if (tokens == null) 
				throw new ArgumentNullException(nameof(tokens));
			if (namingTemplateCode == null) 
				throw new ArgumentNullException(nameof(namingTemplateCode));

			var languageDefinition = generationContext.GetLanguageDefinition(languageCode);
			if (!languageDefinition.NamingTemplates.ContainsKey(namingTemplateCode))
				throw new ArgumentOutOfRangeException(
					$"Unknown naming template with code '{namingTemplateCode}' requested!");

			var namingTemplate = languageDefinition.NamingTemplates[namingTemplateCode];
			var returnName = Tokeniser.Replace(namingTemplate, tokens);
			return returnName;
		}

		/// <summary>
		/// Converts a name into a templated name in the specified language.
		/// If the naming template code is not found within the language, then a fall back string is used instead.
		/// </summary>
		/// <param name="generationContext"></param>
		/// <param name="languageCode">Language code</param>
		/// <param name="tokens">Tokens to include</param>
		/// <param name="namingTemplateCode">Naming template code</param>
		/// <param name="defaultNamingTemplate">Caller provided default naming template</param>
		/// <returns></returns>
		public static string WithNamingTemplateOrFallbackAndTokens(
			[NotNull] GenerationContext generationContext,
			[NotNull] string languageCode, 
			[NotNull] IReadOnlyDictionary<string, string> tokens, 
			[NotNull] string namingTemplateCode,
			[NotNull] string defaultNamingTemplate)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));
			if (languageCode == null)
				throw new ArgumentNullException(nameof(languageCode));
			if (tokens == null) 
				throw new ArgumentNullException(nameof(tokens));
			if (namingTemplateCode == null)
				throw new ArgumentNullException(nameof(namingTemplateCode));
			if (defaultNamingTemplate == null)
				throw new ArgumentNullException(nameof(defaultNamingTemplate));

			string namingTemplate = defaultNamingTemplate;
			var languageDefinition = generationContext.GetLanguageDefinition(languageCode);

			if (languageDefinition.NamingTemplates.ContainsKey(namingTemplateCode))
				namingTemplate = languageDefinition.NamingTemplates[namingTemplateCode];

			var returnName = Tokeniser.Replace(namingTemplate, tokens);
			return returnName;
		}
	}
}
