/*
 * Defines the v5.5 project category beneath the CSLA project category, grouping the .NET Standard
 * 2.0 class library and data access library templates.
 */
namespace CalneDor.CodeGen.Scriban.Templates.Projects.CSharp.CSLA.v5_5;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class Category : IArtefactTemplateCategoryDefinitionFactory
{
    public const string CategoryCode = "PROJECTS-CSHARP-CSLA-v5_5";

    public ArtefactTemplateCategoryDefinition GetDefinition()
    {
        // Sequence 1 can be compared with 2 for the v6.0 category. No DefaultIsEnabled is set
        // here, unlike the miscellaneous CSLA categories.
        return new ArtefactTemplateCategoryDefinition()
        {
            ArtefactTemplateCategoryCode = CategoryCode,
            ArtefactTemplateCategoryName = "v5.5",
            ParentArtefactTemplateCategoryCode = "PROJECTS_CSHARP_CSLA",
            Sequence = 1
        };
    }
}
