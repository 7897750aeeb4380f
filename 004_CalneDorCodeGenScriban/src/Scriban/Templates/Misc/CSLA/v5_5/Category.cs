/*
 * Defines the v5.5 category under the CSLA miscellaneous category. It is disabled by default and
 * holds the v5.5 .editorconfig template.
 */
namespace CalneDor.CodeGen.Scriban.Templates.Misc.CSLA.v5_5;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class Category : IArtefactTemplateCategoryDefinitionFactory
{
    public const string CategoryCode = "ITEMS-MISC-CSLA-v5_5";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
        // Sequence 1 can be compared with 2 for the sibling v6.0 category under the same parent.
        return new ArtefactTemplateCategoryDefinition()
        {
            ArtefactTemplateCategoryCode = CategoryCode,
            ArtefactTemplateCategoryName = "v5.5",
            ParentArtefactTemplateCategoryCode = "ITEMS-MISC-CSLA",
            DefaultIsEnabled = false,
            Sequence = 1
        };
    }
}
