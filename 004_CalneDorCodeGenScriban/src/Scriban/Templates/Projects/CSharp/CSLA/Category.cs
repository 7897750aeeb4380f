/*
 * Defines the CSLA project category under PROJECTS_CSHARP, and both the v5.5 and v6.0 project
 * categories name it as their parent.
 */
namespace CalneDor.CodeGen.Scriban.Templates.Projects.CSharp.CSLA;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class Category : IArtefactTemplateCategoryDefinitionFactory
{
    /// <summary>
    /// The child categories reference it in this same underscore form, PROJECTS_CSHARP_CSLA.
    /// </summary>
    public const string CategoryCode = "PROJECTS_CSHARP_CSLA";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
        return new ArtefactTemplateCategoryDefinition()
        {
            ArtefactTemplateCategoryCode = CategoryCode,
            ArtefactTemplateCategoryName = "CSLA",
            ParentArtefactTemplateCategoryCode = "PROJECTS_CSHARP",
            Sequence = 1
        };
    }
}
