/*
 * Defines the "Blazor" category under UI. Its CategoryCode is the parent link for the Blazor CSLA
 * category and for the Blazor-only set template.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.UI.Blazor
{
    internal class Category
        : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS-UI-BLAZOR";
        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            // UICategory lives in the outer ArtefactSetTemplates namespace, which is why it
            // resolves here without qualification.
            return new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "Blazor",
                ParentArtefactSetTemplateCategoryCode = UICategory.CategoryCode,
                Sequence = 1
            };
        }
    }
}
