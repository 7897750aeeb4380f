/*
 * Defines the v6.0 category under the CSLA miscellaneous category. It is disabled by default and
 * holds the v6.0 .editorconfig template.
 */
namespace CalneDor.CodeGen.Scriban.Templates.Misc.CSLA.v6_0;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class Category : IArtefactTemplateCategoryDefinitionFactory
{
    public const string CategoryCode = "ITEMS-MISC-CSLA-v6_0";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
        // Sequence 2 can be compared with 1 for the sibling v5.5 category under ITEMS-MISC-CSLA.
        return new ArtefactTemplateCategoryDefinition()
        {
            ArtefactTemplateCategoryCode = CategoryCode,
            ArtefactTemplateCategoryName = "v6.0",
            ParentArtefactTemplateCategoryCode = "ITEMS-MISC-CSLA",
            DefaultIsEnabled = false,
            Sequence = 2
        };
    }
}
