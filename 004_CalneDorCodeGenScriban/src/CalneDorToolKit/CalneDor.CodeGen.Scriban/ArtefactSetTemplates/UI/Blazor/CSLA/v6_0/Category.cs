/*
 * Defines the "v6.0" category beneath CSLA. The two v6_0 set templates in the same namespace file
 * themselves here.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.UI.Blazor.CSLA.v6_0
{
    internal class Category
        : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS_UI_BLAZOR_CSLA-v6_0";
        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            // CSLA.Category is qualified because a bare Category would bind to this class.
            // Sequence 2 follows v5.5's 1 under the same parent.
            return new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "v6.0",
                ParentArtefactSetTemplateCategoryCode = CSLA.Category.CategoryCode,
                Sequence = 2
            };
        }
    }
}
