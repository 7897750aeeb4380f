/*
 * Converts a complete set template between its V1 interchange shape and its definition shape. Each
 * direction copies the code, name, description, category code and Sequence, renaming them by
 * adding or dropping the ArtefactSetTemplate prefix. It then walks the Properties and Batches
 * lists, handing each item to the property and batch extensions, and the batch step recurses into
 * members and their overrides. One call therefore converts the entire template tree, keeping list
 * order at every level.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using CalneDor.CodeGen.Contracts.TemplateSources;

    internal class ArtefactSetTemplateV1Converter: IArtefactSetTemplateConverter<ArtefactSetTemplateV1>
    {
        /// <summary>
        /// A null argument, or a null Properties or Batches list, throws NullReferenceException.
        /// </summary>
        public ArtefactSetTemplateDefinition ToArtefactSetTemplateDefinition(ArtefactSetTemplateV1 importedTemplate)
        {
            var definition = new ArtefactSetTemplateDefinition()
                             {
                                 ArtefactSetTemplateCode = importedTemplate.TemplateCode,
                                 ArtefactSetTemplateName = importedTemplate.TemplateName,
                                 ArtefactSetTemplateDescription = importedTemplate.TemplateDescription,
                                 ArtefactSetTemplateCategoryCode = importedTemplate.CategoryCode,
                                 Sequence = importedTemplate.Sequence
                             };

            // Items are added to lists on the new definition, so those lists must already exist;
            // order is preserved and Sequence values are not used to sort.
            foreach (var propertyV1 in importedTemplate.Properties)
            {
                definition.Properties.Add(propertyV1.ToArtefactSetTemplatePropertyDefinition());
            }

            foreach (var artefactSetTemplateBatchV1 in importedTemplate.Batches)
            {
                definition.Batches.Add(artefactSetTemplateBatchV1.ToArtefactSetTemplateBatchDefinition());
            }

            return definition;
        }

        /// <summary>
        /// Mirror of the import, filling the V1 object's default empty lists.
        /// </summary>
        public ArtefactSetTemplateV1 FromArtefactSetTemplateDefinition(ArtefactSetTemplateDefinition templateDefinition)
        {
            var template = new ArtefactSetTemplateV1()
                           {
                               TemplateCode = templateDefinition.ArtefactSetTemplateCode,
                               TemplateName = templateDefinition.ArtefactSetTemplateName,
                               TemplateDescription = templateDefinition.ArtefactSetTemplateDescription,
                               CategoryCode = templateDefinition.ArtefactSetTemplateCategoryCode,
                               Sequence = templateDefinition.Sequence
                           };

            // A definition with two properties and one batch holding three members yields two V1
            // properties and one V1 batch whose Members list holds three entries.
            foreach (var propertyDefinition in templateDefinition.Properties)
            {
                template.Properties.Add(propertyDefinition.FromArtefactSetTemplatePropertyDefinition());
            }

            foreach (var artefactSetTemplateBatchDefinition in templateDefinition.Batches)
            {
                template.Batches.Add(artefactSetTemplateBatchDefinition.FromArtefactSetTemplateBatchDefinition());
            }

            return template;
        }
    }
}
