/*
 * Defines the .NET Core 3.1 stylesheet category under ITEMS_UI_CSS_BLAZOR, which holds the SiteCSS
 * template of this namespace.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.CSS.Blazor.NET3_1
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS_UI_CSS_BLAZOR-NET3_1";
        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            // This category and the NET6 stylesheet category share the same parent and Sequence 1,
            // so the sequence alone does not order them.
            return new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = ".NET Core 3.1",
                ParentArtefactTemplateCategoryCode = "ITEMS_UI_CSS_BLAZOR",
                Sequence = 1
            };
        }
    }
}
