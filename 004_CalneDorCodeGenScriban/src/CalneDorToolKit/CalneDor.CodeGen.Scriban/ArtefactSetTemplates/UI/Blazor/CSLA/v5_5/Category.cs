/*
 * Defines the "v5.5" category beneath CSLA. The v5_5 set template in the same namespace files
 * itself here.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.UI.Blazor.CSLA.v5_5
{
    internal class Category
        : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS_UI_BLAZOR_CSLA-v5_5";
        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            // CSLA.Category is qualified because a bare Category would resolve to this class.
            // Sequence 1 precedes v6.0's 2 under the same parent.
            return new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "v5.5",
                ParentArtefactSetTemplateCategoryCode = CSLA.Category.CategoryCode,
                Sequence = 1
            };
        }
    }
}
