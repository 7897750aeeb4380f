/*
 * Copies a set template property between its V1 interchange shape and its definition shape, field
 * by field. Six fields keep their names, while ArtefactSetTemplatePropertyEditorTypeCode on the V1
 * side maps to EditorTypeCode on the definition. The set template converter calls these methods
 * once per property.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using CalneDor.CodeGen.Contracts.TemplateSources;

    internal static class ArtefactSetTemplatePropertyV1Extensions
    {
        /// <summary>
        /// Creates one definition per call; a null receiver throws, and null fields in the source
        /// pass through as null.
        /// </summary>
        internal static ArtefactSetTemplatePropertyDefinition ToArtefactSetTemplatePropertyDefinition(this ArtefactSetTemplatePropertyV1 importedProperty)
        {
            var templatePropertyDefinition =
                new ArtefactSetTemplatePropertyDefinition()
                {
                    PropertyName = importedProperty.PropertyName,
                    PropertyFriendlyName = importedProperty.PropertyFriendlyName,
                    PropertyDescription = importedProperty.PropertyDescription,
                    DefaultValueTemplate = importedProperty.DefaultValueTemplate,
                    ValidationRulesXML = importedProperty.ValidationRulesXML,
                    EditorTypeCode = importedProperty.ArtefactSetTemplatePropertyEditorTypeCode,
                    Sequence = importedProperty.Sequence
                };

            return templatePropertyDefinition;
        }

        /// <summary>
        /// Object initializer assignments run after field initializers, so a null
        /// ValidationRulesXML in the definition replaces the empty rules default.
        /// </summary>
        internal static ArtefactSetTemplatePropertyV1 FromArtefactSetTemplatePropertyDefinition(this ArtefactSetTemplatePropertyDefinition propertyDefinition)
        {
            var templatePropertyV1 =
                new ArtefactSetTemplatePropertyV1()
                {
                    PropertyName = propertyDefinition.PropertyName,
                    PropertyFriendlyName = propertyDefinition.PropertyFriendlyName,
                    PropertyDescription = propertyDefinition.PropertyDescription,
                    DefaultValueTemplate = propertyDefinition.DefaultValueTemplate,
                    ArtefactSetTemplatePropertyEditorTypeCode = propertyDefinition.EditorTypeCode,
                    ValidationRulesXML = propertyDefinition.ValidationRulesXML,
                    Sequence = propertyDefinition.Sequence
                };

            return templatePropertyV1;
        }
    }
}
