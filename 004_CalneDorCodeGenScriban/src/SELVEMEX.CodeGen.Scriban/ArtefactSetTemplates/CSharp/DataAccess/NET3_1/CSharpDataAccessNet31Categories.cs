/*
 * Declares the .NET 3.1 data access category. It sits under Data Access because its parent code
 * repeats that category's CategoryCode. Each GetDefinition call returns a new definition object.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.CSharp.DataAccess.NET3_1;

internal class Category : IArtefactSetTemplateCategoryDefinitionFactory
{
    public const string CategoryCode = "ITEMS-CSHARP-DATA_ACCESS-NET3_1";
    public ArtefactSetTemplateCategoryDefinition GetDefinition() => new()
    {
        ArtefactSetTemplateCategoryCode = CategoryCode,
        ArtefactSetTemplateCategoryName = ".NET 3.1",
        ParentArtefactSetTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS",
        Sequence = 1
    };
}
