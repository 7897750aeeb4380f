using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace CalneDor.Core.Converters
{
	/// <summary>
	/// Converts a name into a templated name in the specified language.
	/// </summary>
	[PublicAPI]
	public static class NameTemplater
	{
		/// <summary>
		/// Converts a name into a templated name in the specified language.
		/// Exception will be thrown if the requested namingTemplateCode is not found in the specified language.
		/// 
		/// This method will use the language code defined in <see cref="GenerationContext"/> instance's
		/// <see cref="GenerationContext.PrimaryLanguageCode" /> property, so all tokens will be converted
		/// to names suitable for that language.
		/// </summary>
		/// <param name="generationContext"></param>
		/// <param name="name">Name to convert</param>
		/// <param name="namingTemplateCode">Naming template code</param>
		/// <returns></returns>
		public static string WithNamingTemplate(
			[NotNull] GenerationContext generationContext,
			[CanBeNull] string name,  
			[NotNull] string namingTemplateCode)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));
			if (namingTemplateCode == null)
				throw new ArgumentNullException(nameof(namingTemplateCode));

			return MultilingualNameTemplater.WithNamingTemplate(
				generationContext,
				generationContext.PrimaryLanguageCode,
				name, 
				namingTemplateCode);
		}

		/// <summary>
		/// Converts a name into a templated name in the specified language.
		/// If the naming template code is not found within the language, then a fall back string is used instead.
		///
		/// This method will use the language code defined in <see cref="GenerationContext"/> instance's
		/// <see cref="GenerationContext.PrimaryLanguageCode" /> property, so all tokens will be converted
		/// to names suitable for that language.
		/// </summary>
		/// <param name="generationContext"></param>
		/// <param name="name">Name to convert</param>
		/// <param name="namingTemplateCode">Naming template code</param>
		/// <param name="defaultNamingTemplate">Caller provided default naming template</param>
		/// <returns></returns>
		public static string WithNamingTemplateOrFallback(
			[NotNull] GenerationContext generationContext, 
			[CanBeNull] string name, 
			[NotNull] string namingTemplateCode, 
			[NotNull] string defaultNamingTemplate)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));
			if (namingTemplateCode == null) 
				throw new ArgumentNullException(nameof(namingTemplateCode));
			if (defaultNamingTemplate == null)
				throw new ArgumentNullException(nameof(defaultNamingTemplate));

			return MultilingualNameTemplater.WithNamingTemplateOrFallback(
				generationContext, 
				generationContext.PrimaryLanguageCode,
				name, 
				namingTemplateCode, 
				defaultNamingTemplate);
		}

		/// <summary>
		/// Converts a name into a templated name in the specified language.
		/// Exception will be thrown if the requested namingTemplateCode is not found in the specified language.
		///
		/// This method will use the language code defined in <see cref="GenerationContext"/> instance's
		/// <see cref="GenerationContext.PrimaryLanguageCode" /> property, so all tokens will be converted
		/// to names suitable for that language.
		/// </summary>
		/// <param name="generationContext">Generation context</param>
		/// <param name="tokens">Tokens to include</param>
		/// <param name="namingTemplateCode">Naming template code</param>
		/// <returns></returns>
		public static string WithNamingTemplateAndTokens(
			[NotNull] GenerationContext generationContext,
			[NotNull] IReadOnlyDictionary<string, string> tokens,
			[NotNull] string namingTemplateCode)
		{
			if (generationContext == null) 
				throw new ArgumentNullException(nameof(generationContext));
			if (tokens == null)
				throw new ArgumentNullException(nameof(tokens));
			if (namingTemplateCode == null)
				throw new ArgumentNullException(nameof(namingTemplateCode));

			return MultilingualNameTemplater.WithNamingTemplateAndTokens(
				generationContext,
				generationContext.PrimaryLanguageCode,
				tokens,
				namingTemplateCode);
		}

		/// <summary>
		/// Converts a name into a templated name in the specified language.
		/// If the naming template code is not found within the language, then a fall back string is used instead.
		///
		/// This method will use the language code defined in <see cref="GenerationContext"/> instance's
		/// <see cref="GenerationContext.PrimaryLanguageCode" /> property, so all tokens will be converted
		/// to names suitable for that language.
		/// </summary>
		/// <param name="generationContext">Generation context</param>
		/// <param name="tokens">Tokens to include</param>
		/// <param name="namingTemplateCode">Naming template code</param>
		/// <param name="defaultNamingTemplate">Caller provided default naming template</param>
		/// <returns></returns>
		public static string WithNamingTemplateOrFallbackAndTokens(
			[NotNull] GenerationContext generationContext, 
			[NotNull] IReadOnlyDictionary<string, string> tokens, 
			[NotNull] string namingTemplateCode, 
			[NotNull] string defaultNamingTemplate)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));
			if (tokens == null) 
				throw new ArgumentNullException(nameof(tokens));
			if (namingTemplateCode == null)
				throw new ArgumentNullException(nameof(namingTemplateCode));
			if (defaultNamingTemplate == null) 
				throw new ArgumentNullException(nameof(defaultNamingTemplate));

			return MultilingualNameTemplater.WithNamingTemplateOrFallbackAndTokens(
				generationContext, 
				generationContext.PrimaryLanguageCode, 
				tokens, 
				namingTemplateCode, 
				defaultNamingTemplate);
		}
	}
}
