/*
 * Defines the Stored Procedures category and nests it under the T-SQL category by giving
 * "ITEMS-T_SQL" as its parent code. A new definition is returned on each call.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.T_SQL.StoredProcedures
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS-T_SQL-STORED_PROCEDURES";

        /// <summary>
        /// Sequence is 2 here and 3 for the sibling Tables category.
        /// </summary>
        public ArtefactTemplateCategoryDefinition GetDefinition() =>
            new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "Stored Procedures",
                ParentArtefactTemplateCategoryCode = "ITEMS-T_SQL",
                Sequence = 2
            };
    }
}
