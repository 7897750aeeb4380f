/*
 * Defines the "C#" category as a child of Items, linked through the ItemsCategory.CategoryCode
 * constant instead of a repeated literal.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates
{
    internal class CSharpCategory
        : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS_CSHARP";
        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            // The sibling UICategory, under the same Items parent, carries Sequence 2, so the two
            // siblings hold distinct values.
            return new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "C#",
                ParentArtefactSetTemplateCategoryCode = ItemsCategory.CategoryCode,
                Sequence = 1
            };
        }
    }
}
