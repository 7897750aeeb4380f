/*
 * Defines the Miscellaneous items category under BUILT_IN-ITEMS, alongside the C# category, and
 * switches it off by default.
 */
namespace CalneDor.CodeGen.Scriban.Templates.Misc;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class Category : IArtefactTemplateCategoryDefinitionFactory
{
    public const string CategoryCode = "ITEMS-MISC";
    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
        // Sequence 5 can be compared with 1 for the C# category under the same parent. The CSLA
        // miscellaneous category names ITEMS-MISC as its parent.
        return new ArtefactTemplateCategoryDefinition()
        {
            ArtefactTemplateCategoryCode = CategoryCode,
            ArtefactTemplateCategoryName = "Miscellaneous",
            ParentArtefactTemplateCategoryCode = "BUILT_IN-ITEMS",
            DefaultIsEnabled = false,
            Sequence = 5
        };
    }
}
