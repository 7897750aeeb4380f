/*
 * Defines the Folders category directly under BUILT_IN, not under BUILT_IN-ITEMS as the C# and
 * Miscellaneous item categories are.
 */
namespace CalneDor.CodeGen.Scriban.Templates.Folders;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class Category : IArtefactTemplateCategoryDefinitionFactory
{
    /// <summary>
    /// EmptyFolder refers to this code as a literal string.
    /// </summary>
    public const string CategoryCode = "BUILT_IN_FOLDERS";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
        return new ArtefactTemplateCategoryDefinition()
        {
            ArtefactTemplateCategoryCode = CategoryCode,
            ArtefactTemplateCategoryName = "Folders",
            ParentArtefactTemplateCategoryCode = "BUILT_IN",
            Sequence = 3
        };
    }
}
