/*
 * Defines the Blazor stylesheet category under ITEMS_UI_CSS. It holds FormCSS and ListCSS and is
 * the parent of the NET3_1 and NET6 stylesheet categories.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.CSS.Blazor
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS_UI_CSS_BLAZOR";
        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            // Its display name Blazor repeats the UI Blazor category's name, so only the code
            // ITEMS_UI_CSS_BLAZOR tells the two apart.
            return new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "Blazor",
                ParentArtefactTemplateCategoryCode = "ITEMS_UI_CSS",
                Sequence = 1
            };
        }
    }
}
