/*
 * Converts an artefact template between its V1 interchange shape and its definition shape through
 * the generic template converter interface. Each direction copies fourteen scalar fields, mostly
 * renaming by adding or dropping the Artefact prefix, while OutputNameTemplate on the V1 side maps
 * to OutputNamingTemplate on the definition. The property and helper lists are converted by the
 * list extension methods and assigned whole, unlike the set template converter, which adds items
 * to lists the target already has.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using CalneDor.CodeGen.Contracts.TemplateSources;

    internal class ArtefactTemplateV1Converter: IArtefactTemplateConverter<ArtefactTemplateV1>
    {
        /// <summary>
        /// A null argument, or a null Properties or Helpers list on it, throws
        /// NullReferenceException.
        /// </summary>
        public ArtefactTemplateDefinition ToArtefactTemplateDefinition(ArtefactTemplateV1 importedTemplate)
        {
            // Properties and Helpers are set to new lists from the extension methods, so whatever
            // lists the definition started with are discarded.
            var definition = new ArtefactTemplateDefinition()
                             {
                                 ArtefactTemplateCode = importedTemplate.TemplateCode,
                                 ArtefactTemplateName = importedTemplate.TemplateName,
                                 ArtefactTemplateDescription = importedTemplate.TemplateDescription,
                                 ArtefactTemplateCategoryCode = importedTemplate.TemplateCategoryCode,
                                 ArtefactTemplatePath = importedTemplate.TemplatePath,
                                 ArtefactTypeCode = importedTemplate.ArtefactTypeCode,
                                 RequiresDataStructure = importedTemplate.RequiresDataStructure,
                                 PrimaryLanguageCode = importedTemplate.PrimaryLanguageCode,
                                 ArtefactNameTemplate = importedTemplate.ArtefactNameTemplate,
                                 ArtefactSummaryTemplate = importedTemplate.ArtefactSummaryTemplate,
                                 OutputNamingTemplate = importedTemplate.OutputNameTemplate,
                                 OutputEncodingCode = importedTemplate.OutputEncodingCode,
                                 Sequence = importedTemplate.Sequence,
                                 DefaultIsEnabled = importedTemplate.DefaultIsEnabled,
                                 Properties = importedTemplate.Properties.ToArtefactTemplatePropertyDefinitions(),
                                 Helpers = importedTemplate.Helpers.ToArtefactTemplateHelpers()
                             };
            
            // The returned definition shares no list instances with the imported template.
            return definition;
        }

        /// <summary>
        /// Mirror of the import, building both lists afresh from the definition.
        /// </summary>
        public ArtefactTemplateV1 FromArtefactTemplateDefinition(ArtefactTemplateDefinition artefactTemplateDefinition)
        {
            // Every field is assigned from the definition, so its nulls replace the V1 defaults; a
            // definition with a null OutputEncodingCode exports null, not the default encoding
            // code.
            var templateV1 = new ArtefactTemplateV1()
                             {
                                 TemplateCode = artefactTemplateDefinition.ArtefactTemplateCode,
                                 TemplateName = artefactTemplateDefinition.ArtefactTemplateName,
                                 TemplateDescription = artefactTemplateDefinition.ArtefactTemplateDescription,
                                 TemplateCategoryCode = artefactTemplateDefinition.ArtefactTemplateCategoryCode,
                                 TemplatePath = artefactTemplateDefinition.ArtefactTemplatePath,
                                 ArtefactTypeCode = artefactTemplateDefinition.ArtefactTypeCode,
                                 RequiresDataStructure = artefactTemplateDefinition.RequiresDataStructure,
                                 PrimaryLanguageCode = artefactTemplateDefinition.PrimaryLanguageCode,
                                 ArtefactNameTemplate = artefactTemplateDefinition.ArtefactNameTemplate,
                                 ArtefactSummaryTemplate = artefactTemplateDefinition.ArtefactSummaryTemplate,
                                 OutputNameTemplate = artefactTemplateDefinition.OutputNamingTemplate,
                                 OutputEncodingCode = artefactTemplateDefinition.OutputEncodingCode,
                                 Sequence = artefactTemplateDefinition.Sequence,
                                 DefaultIsEnabled = artefactTemplateDefinition.DefaultIsEnabled,
                                 Properties = artefactTemplateDefinition.Properties.FromArtefactTemplatePropertyDefinitions(),
                                 Helpers = artefactTemplateDefinition.Helpers.FromArtefactTemplateHelperDefinitions()
                             };
            
            // The V1 Helpers property is declared as IList and is given the concrete List that the
            // helper extension returns.
            return templateV1;
        }
    }
}
