/*
 * Builds a GenerationContext for one coding standard and primary language. It records the current
 * CSLA user's name and fetches that standard's language list through the injected cache. Each
 * entry becomes a LanguageDefinition keyed by its language code. Each definition gets its own
 * lookup data type converter, initialised for that language, and its naming settings and templates
 * are copied across from the entry.
 */
using System;
using System.Threading.Tasks;
using CalneDor.Core;
using CalneDor.Core.Converters;
using CalneDor.Core.Languages;

namespace CalneDor.CodeGen
{
    /// <summary>
    /// Creates the generation context for a coding standard: a definition of each of its languages.
    /// </summary>
    public class GenerationContextFactory : IGenerationContextFactory
    {
        private readonly ILanguageDefinitionListCache _languageDefinitionListCache;

        public GenerationContextFactory(ILanguageDefinitionListCache languageDefinitionListCache)
        {
            _languageDefinitionListCache = languageDefinitionListCache;
        }

        public async Task<GenerationContext> CreateGenerationContextAsync(int codingStandardId, string primaryGenerationLanguageCode)
        {
            // UserName is null when the CSLA application context has no user or the user has no
            // identity.
            var context = new GenerationContext
            {
                PrimaryLanguageCode = primaryGenerationLanguageCode,
                UserName = Csla.ApplicationContext.User?.Identity?.Name
            };

            var languageDefinitions = await _languageDefinitionListCache.GetLanguageDefinitionListAsync(codingStandardId);
            foreach (LanguageDefinitionInfo languageDefinitionInfo in languageDefinitions)
            {
                // Languages are built one after another, each awaited before the next, in the
                // order of the cached list.
                context.AddLanguageDefinition(languageDefinitionInfo.LanguageCode, await CreateLanguageDefinitionAsync(languageDefinitionInfo));
            }

            return context;
        }

        private static async Task<LanguageDefinition> CreateLanguageDefinitionAsync(LanguageDefinitionInfo info)
        {
            // Each call creates its own converter, so no two languages share one; it is
            // initialised for the language id before the definition is built.
            var dataTypeConverter = new LookupDataTypeConverter();
            await dataTypeConverter.InitialiseAsync(info.LanguageId);

            var definition = new LanguageDefinition
            {
                DataTypeConverter = dataTypeConverter,
                ClassLevelFieldConvention = info.ClassLevelFieldConvention,
                ClassLevelFieldNamingTemplate = info.ClassLevelFieldNamingTemplate,
                ClassLevelPropertyConvention = info.ClassLevelPropertyConvention,
                ClassLevelPropertyNamingTemplate = info.ClassLevelPropertyNamingTemplate,
                MethodParameterConvention = info.MethodParameterConvention,
                MethodParameterNamingTemplate = info.MethodParameterNamingTemplate,
                LocalVariableConvention = info.LocalVariableConvention,
                LocalVariableNamingTemplate = info.LocalVariableNamingTemplate,
                ParameterSeparator = info.ParameterSeparator,
                ObjectToPropertySeparator = info.ObjectToPropertySeparator,
                ParameterDefinitionTemplate = info.ParameterDefinitionTemplate,
                LogicalANDOperator = info.LogicalANDOperator,
                LogicalOROperator = info.LogicalOROperator,
                EqualityOperator = info.EqualityOperator
            };

            // The indexer overwrites, so if two naming templates share a code, the later one in
            // the list is kept.
            foreach (var namingTemplate in info.NamingTemplateList)
            {
                definition.NamingTemplates[namingTemplate.NamingTemplateCode] = namingTemplate.NamingTemplateText;
            }

            return definition;
        }
    }
}
