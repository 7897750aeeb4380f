/*
 * Defines the v6.0 project category beneath the CSLA project category, grouping the .NET 6 class
 * library and data access library templates.
 */
namespace CalneDor.CodeGen.Scriban.Templates.Projects.CSharp.CSLA.v6_0;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class Category : IArtefactTemplateCategoryDefinitionFactory
{
    public const string CategoryCode = "PROJECTS-CSHARP-CSLA-v6_0";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
        // Sequence 2 can be compared with 1 for the v5.5 sibling under PROJECTS_CSHARP_CSLA.
        return new ArtefactTemplateCategoryDefinition()
        {
            ArtefactTemplateCategoryCode = CategoryCode,
            ArtefactTemplateCategoryName = "v6.0",
            ParentArtefactTemplateCategoryCode = "PROJECTS_CSHARP_CSLA",
            Sequence = 2
        };
    }
}
