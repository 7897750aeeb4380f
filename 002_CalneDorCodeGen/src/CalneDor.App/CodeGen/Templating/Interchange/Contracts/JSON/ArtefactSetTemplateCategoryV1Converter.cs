/*
 * Converts a set template category between its V1 interchange shape and its definition shape
 * through the generic category converter interface. Each direction copies the code, name, parent
 * code and Sequence, renaming fields by adding or dropping the ArtefactSetTemplate prefix. Neither
 * method checks or resolves the parent code; it is copied as plain text.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using CalneDor.CodeGen.Contracts.TemplateSources;

    internal class ArtefactSetTemplateCategoryV1Converter: IArtefactSetTemplateCategoryConverter<ArtefactSetTemplateCategoryV1>
    {
        /// <summary>
        /// Returns a new definition; a null argument throws when its first property is read.
        /// </summary>
        public ArtefactSetTemplateCategoryDefinition ToArtefactSetTemplateCategoryDefinition(ArtefactSetTemplateCategoryV1 importedCategory)
        {
            var definition = new ArtefactSetTemplateCategoryDefinition()
                             {
                                 ArtefactSetTemplateCategoryCode = importedCategory.CategoryCode,
                                 ArtefactSetTemplateCategoryName = importedCategory.CategoryName,
                                 ParentArtefactSetTemplateCategoryCode = importedCategory.ParentCategoryCode,
                                 Sequence = importedCategory.Sequence
                             };
            return definition;
        }

        /// <summary>
        /// A null code or name in the definition is copied as null and replaces the V1 type's
        /// empty-string default.
        /// </summary>
        public ArtefactSetTemplateCategoryV1 FromArtefactSetTemplateCategoryDefinition(ArtefactSetTemplateCategoryDefinition categoryDefinition)
        {
            var category = new ArtefactSetTemplateCategoryV1()
                           {
                               CategoryCode = categoryDefinition.ArtefactSetTemplateCategoryCode,
                               CategoryName = categoryDefinition.ArtefactSetTemplateCategoryName,
                               ParentCategoryCode = categoryDefinition.ParentArtefactSetTemplateCategoryCode,
                               Sequence = categoryDefinition.Sequence
                           };

            return category;
        }
    }
}
