/*
 * Turns an artefact template business object into its definition. Category ids become codes
 * through a dictionary loaded once, and helper type ids become template source and helper type
 * codes through the injected lookup. Enum values become codes through converters. InitialiseAsync
 * loads both lookups, and the first conversion calls it while the category dictionary is still
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.Core.Templating;

namespace CalneDor.CodeGen.Templating
{
    /// <summary>
    /// Creates the definition of an artefact template from its business object; the reverse of
    /// <see cref="ArtefactTemplateDefinitionApplicator"/>.
    /// </summary>
    public class ArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Maps a helper type id to the source code and helper type code that a definition uses in
        /// place of the id; InitialiseAsync initialises it.
        /// </summary>
        private readonly ArtefactTemplateHelperTypeLookup _helperTypeLookup;
        private IDictionary<int, string> _categoryCodes;

        public ArtefactTemplateDefinitionFactory(ArtefactTemplateHelperTypeLookup helperTypeLookup)
        {
            _helperTypeLookup = helperTypeLookup;
        }

        /// <summary>
        /// The helper lookup is initialised first, then the category codes; both are ready when
        /// this returns.
        /// </summary>
        public async Task InitialiseAsync()
        {
            await _helperTypeLookup.InitialiseAsync();

            var categories = await ArtefactTemplateCategoryList.GetArtefactTemplateCategoryListAsync();
            _categoryCodes = categories.ToDictionary(c => c.ArtefactTemplateCategoryId, c => c.ArtefactTemplateCategoryCode);
        }

        public async Task<ArtefactTemplateDefinition> FromArtefactTemplateEditAsync(ArtefactTemplateEdit artefactTemplate)
        {
            if (_categoryCodes == null)
            {
                await InitialiseAsync();
            }

            // The category indexer throws KeyNotFoundException when the template's category id is
            // not in the loaded list. IsEnabled becomes DefaultIsEnabled, and the artefact type
            // and output encoding enums become their codes.
            var definition = new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = artefactTemplate.ArtefactTemplateCode,
                ArtefactTemplateName = artefactTemplate.ArtefactTemplateName,
                ArtefactTemplateDescription = artefactTemplate.ArtefactTemplateDescription,
                ArtefactTemplateCategoryCode = _categoryCodes[artefactTemplate.ArtefactTemplateCategoryId],
                ArtefactTypeCode = ArtefactTypeCodeConverter.FromArtefactType(artefactTemplate.ArtefactType),
                PrimaryLanguageCode = artefactTemplate.PrimaryGenerationLanguageCode,
                ArtefactNameTemplate = artefactTemplate.ArtefactNameTemplate,
                ArtefactSummaryTemplate = artefactTemplate.ArtefactSummaryTemplate,
                ArtefactTemplatePath = artefactTemplate.GenerationTemplatePath,
                OutputNamingTemplate = artefactTemplate.OutputNamingTemplate,
                OutputEncodingCode = OutputEncodingCodeConverter.FromOutputEncoding(artefactTemplate.OutputEncoding),
                DefaultIsEnabled = artefactTemplate.IsEnabled,
                RequiresDataStructure = artefactTemplate.RequiresDataStructure,
                Sequence = artefactTemplate.Sequence
            };

            // Only active properties are copied; each business object property name becomes a
            // parameter name, and the editor type enum becomes its code.
            foreach (var property in artefactTemplate.ArtefactTemplateProperties.Where(p => p.IsActive))
            {
                definition.Properties.Add(new ArtefactTemplatePropertyDefinition
                {
                    ParameterName = property.PropertyName,
                    ParameterFriendlyName = property.PropertyFriendlyName,
                    ParameterDescription = property.PropertyDecription,
                    EditorTypeCode = ArtefactPropertyEditorTypeCodeConverter.FromArtefactPropertyEditorType(property.ArtefactPropertyEditorType),
                    DefaultValueTemplate = property.DefaultValueTemplate,
                    ValidationRulesXML = property.ValidationRulesXML
                });
            }

            // Every helper is copied, with no active filter. Each is named by source code and
            // helper type code, so the definition carries no ids.
            foreach (var helper in artefactTemplate.ArtefactTemplateHelpers)
            {
                var helperTypeCodes = _helperTypeLookup.GetArtefactTemplateHelperTypeCodes(helper.ArtefactTemplateHelperTypeId);
                definition.Helpers.Add(new ArtefactTemplateHelperDefinition
                {
                    CodeGenTemplateSourceCode = helperTypeCodes.CodeGenTemplateSourceCode,
                    ArtefactTemplateHelperTypeCode = helperTypeCodes.ArtefactTemplateHelperTypeCode
                });
            }

            return definition;
        }
    }
}
