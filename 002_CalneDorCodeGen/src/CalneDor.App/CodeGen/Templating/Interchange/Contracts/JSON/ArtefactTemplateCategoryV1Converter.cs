/*
 * Converts an artefact template category between its V1 interchange shape and its definition shape
 * through the generic category converter interface. Each direction copies the code, name, parent
 * code and Sequence, renaming fields by adding or dropping the ArtefactTemplate prefix. The parent
 * code is copied as text and is neither checked nor looked up.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using CalneDor.CodeGen.Contracts.TemplateSources;

    internal class ArtefactTemplateCategoryV1Converter : IArtefactTemplateCategoryConverter<ArtefactTemplateCategoryV1>
    {
        /// <summary>
        /// Returns a new definition; a null argument throws when its first property is read.
        /// </summary>
        public ArtefactTemplateCategoryDefinition ToArtefactTemplateCategoryDefinition(ArtefactTemplateCategoryV1 artefactTemplateCategory)
        {
            var definition = new ArtefactTemplateCategoryDefinition()
                             {
                                 ArtefactTemplateCategoryCode = artefactTemplateCategory.CategoryCode,
                                 ArtefactTemplateCategoryName = artefactTemplateCategory.CategoryName,
                                 ParentArtefactTemplateCategoryCode = artefactTemplateCategory.ParentCategoryCode,
                                 Sequence = artefactTemplateCategory.Sequence
                             };

            return definition;
        }

        /// <summary>
        /// Null values pass through unchanged, since the V1 type has no string defaults to keep.
        /// </summary>
        public ArtefactTemplateCategoryV1 FromArtefactTemplateCategoryDefinition(ArtefactTemplateCategoryDefinition categoryDefinition)
        {
            var categoryV1 = new ArtefactTemplateCategoryV1()
                             {
                                 CategoryCode = categoryDefinition.ArtefactTemplateCategoryCode,
                                 CategoryName = categoryDefinition.ArtefactTemplateCategoryName,
                                 ParentCategoryCode = categoryDefinition.ParentArtefactTemplateCategoryCode,
                                 Sequence = categoryDefinition.Sequence
                             };

            return categoryV1;
        }
    }
}
