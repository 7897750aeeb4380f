/*
 * Defines the CSLA category inside the Miscellaneous items category, and both of these categories
 * set DefaultIsEnabled to false.
 */
namespace CalneDor.CodeGen.Scriban.Templates.Misc.CSLA;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class Category : IArtefactTemplateCategoryDefinitionFactory
{
    public const string CategoryCode = "ITEMS-MISC-CSLA";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
        // Its code is the parent named by the v5.5 and v6.0 miscellaneous categories, which are
        // also switched off by default.
        return new ArtefactTemplateCategoryDefinition()
        {
            ArtefactTemplateCategoryCode = CategoryCode,
            ArtefactTemplateCategoryName = "CSLA",
            ParentArtefactTemplateCategoryCode = "ITEMS-MISC",
            DefaultIsEnabled = false,
            Sequence = 1
        };
    }
}
