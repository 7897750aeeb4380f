/*
 * Converts artefact template properties between their V1 interchange shape and their definition
 * shape. The list methods pre-size a new list and call the per-item method for each entry, keeping
 * order. The per-item methods rename the Property prefix on the V1 side to the Parameter prefix on
 * the definition side for name, friendly name and description, and copy the other three fields as
 * they stand.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using System.Collections.Generic;
    using CalneDor.CodeGen.Contracts.TemplateSources;

    internal static class ArtefactTemplatePropertyV1Extensions
    {
        /// <summary>
        /// An empty input gives an empty list; a null input throws on Count.
        /// </summary>
        internal static IList<ArtefactTemplatePropertyDefinition> ToArtefactTemplatePropertyDefinitions(this IList<ArtefactTemplatePropertyV1> importedProperties)
        {
            var entityList = new List<ArtefactTemplatePropertyDefinition>(importedProperties.Count);

            foreach (var importedProperty in importedProperties)
            {
                entityList.Add(importedProperty.ToArtefactTemplatePropertyDefinition());
            }

            return entityList;
        }

        /// <summary>
        /// PropertyName becomes ParameterName, and so on for the friendly name and description; a
        /// null receiver throws on the first read.
        /// </summary>
        internal static ArtefactTemplatePropertyDefinition ToArtefactTemplatePropertyDefinition(this ArtefactTemplatePropertyV1 importedProperty)
        {
            var property =
                new ArtefactTemplatePropertyDefinition()
                {
                    ParameterName = importedProperty.PropertyName,
                    ParameterFriendlyName = importedProperty.PropertyFriendlyName,
                    ParameterDescription = importedProperty.PropertyDescription,
                    DefaultValueTemplate = importedProperty.DefaultValueTemplate,
                    ValidationRulesXML = importedProperty.ValidationRulesXML,
                    EditorTypeCode = importedProperty.EditorTypeCode
                };

            return property;
        }

        /// <summary>
        /// Builds a new list with one V1 entry per definition, in the same order.
        /// </summary>
        internal static IList<ArtefactTemplatePropertyV1> FromArtefactTemplatePropertyDefinitions(this IList<ArtefactTemplatePropertyDefinition> templateProperties)
        {
            var propertyV1List = new List<ArtefactTemplatePropertyV1>(templateProperties.Count);

            foreach (var templateProperty in templateProperties)
            {
                propertyV1List.Add(templateProperty.FromArtefactTemplatePropertyDefinition());
            }

            return propertyV1List;
        }

        /// <summary>
        /// Mapped values replace the V1 defaults, so a definition with a null EditorTypeCode yields
        /// null and not TEXTBOX.
        /// </summary>
        internal static ArtefactTemplatePropertyV1 FromArtefactTemplatePropertyDefinition(this ArtefactTemplatePropertyDefinition templateProperty)
        {
            var propertyV1 =
                new ArtefactTemplatePropertyV1()
                {
                    PropertyName = templateProperty.ParameterName,
                    PropertyFriendlyName = templateProperty.ParameterFriendlyName,
                    PropertyDescription = templateProperty.ParameterDescription,
                    DefaultValueTemplate = templateProperty.DefaultValueTemplate,
                    EditorTypeCode = templateProperty.EditorTypeCode,
                    ValidationRulesXML = templateProperty.ValidationRulesXML,
                };

            return propertyV1;
        }
    }
}
