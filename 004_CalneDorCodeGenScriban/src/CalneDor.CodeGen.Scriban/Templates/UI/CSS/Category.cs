/*
 * Defines the CSS category under ITEMS_UI. It holds BootstrapMinCSS and EmptyCSSFile and is the
 * parent of the Blazor stylesheet category.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.CSS
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS_UI_CSS";
        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            // Its Sequence is 2, against 1 for the Blazor category under the same parent ITEMS_UI.
            return new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "CSS",
                ParentArtefactTemplateCategoryCode = "ITEMS_UI",
                Sequence = 2
            };
        }
    }
}
