/*
 * Defines the "UI" category under Items, linked through ItemsCategory.CategoryCode. The Blazor
 * category takes this class's CategoryCode as its parent.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates
{
    internal class UICategory
        : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS-UI";
        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            // Sequence 2 here follows the C# category's 1 under the same Items parent.
            return new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "UI",
                ParentArtefactSetTemplateCategoryCode = ItemsCategory.CategoryCode,
                Sequence = 2
            };
        }
    }
}
