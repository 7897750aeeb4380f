/*
 * Defines the "C#" template category under the BUILT_IN-ITEMS category. Each call to GetDefinition
 * returns a new definition.
 */
namespace CalneDor.CodeGen.Scriban.Templates.CSharp;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class Category : IArtefactTemplateCategoryDefinitionFactory
{
    /// <summary>
    /// The item templates below repeat this code as a literal string rather than referencing the
    /// constant.
    /// </summary>
    public const string CategoryCode = "ITEMS-CSHARP";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
        return new ArtefactTemplateCategoryDefinition()
        {
            ArtefactTemplateCategoryCode = CategoryCode,
            ArtefactTemplateCategoryName = "C#",
            ParentArtefactTemplateCategoryCode = "BUILT_IN-ITEMS",
            Sequence = 1
        };
    }
}
