/*
 * Defines the Tables category beneath T-SQL with Sequence 3, against 2 for the Stored Procedures
 * sibling. A new definition is built on every call.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.T_SQL.Tables
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// The CreateTable template names this same string as its category code, so the two must
        /// change together.
        /// </summary>
        public const string CategoryCode = "ITEMS-T_SQL-TABLES";

        public ArtefactTemplateCategoryDefinition GetDefinition() =>
            new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "Tables",
                ParentArtefactTemplateCategoryCode = "ITEMS-T_SQL",
                Sequence = 3
            };
    }
}
