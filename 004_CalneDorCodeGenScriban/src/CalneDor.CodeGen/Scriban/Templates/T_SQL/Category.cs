/*
 * Supplies the T-SQL template category as a child of the "BUILT_IN-ITEMS" category, and builds a
 * new definition object on every call.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.T_SQL
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// The Stored Procedures and Tables categories copy this exact string as their parent code,
        /// so a change here must be repeated there.
        /// </summary>
        public const string CategoryCode = "ITEMS-T_SQL";

        public ArtefactTemplateCategoryDefinition GetDefinition() =>
            new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "T-SQL",
                ParentArtefactTemplateCategoryCode = "BUILT_IN-ITEMS",
                Sequence = 2
            };
    }
}
