/*
 * Declares the .NET 6 data access category under Data Access. Its .NET 3.1 sibling has the same
 * parent code but carries Sequence 1 where this one carries 2.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.CSharp.DataAccess.NET6;

internal class Category : IArtefactSetTemplateCategoryDefinitionFactory
{
    public const string CategoryCode = "ITEMS-CSHARP-DATA_ACCESS-NET6";
    public ArtefactSetTemplateCategoryDefinition GetDefinition() => new()
    {
        ArtefactSetTemplateCategoryCode = CategoryCode,
        ArtefactSetTemplateCategoryName = ".NET 6",
        ParentArtefactSetTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS",
        Sequence = 2
    };
}
