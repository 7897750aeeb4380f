/*
 * Defines the "CSLA" category beneath Blazor. Its CategoryCode is the parent link for the v5.5 and
 * v6.0 categories.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.UI.Blazor.CSLA
{
    internal class Category
        : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS-UI-BLAZOR-CSLA";
        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            // The parent is written as Blazor.Category because a bare Category here would bind to
            // this class and make the category its own parent.
            return new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "CSLA",
                ParentArtefactSetTemplateCategoryCode = Blazor.Category.CategoryCode,
                Sequence = 1
            };
        }
    }
}
