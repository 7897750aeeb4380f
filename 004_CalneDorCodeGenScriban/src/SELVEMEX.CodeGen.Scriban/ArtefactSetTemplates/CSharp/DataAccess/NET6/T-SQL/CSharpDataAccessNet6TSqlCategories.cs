/*
 * Declares the T-SQL category under .NET 6 data access. Both repository set templates in this
 * folder name its code as their category, and its parent string must equal the .NET 6
 * CategoryCode.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.CSharp.DataAccess.NET6.T_SQL;

internal class Category : IArtefactSetTemplateCategoryDefinitionFactory
{
    public const string CategoryCode = "ITEMS-CSHARP-DATA_ACCESS-NET6-T_SQL";
    public ArtefactSetTemplateCategoryDefinition GetDefinition() => new ()
    {
        ArtefactSetTemplateCategoryCode = CategoryCode,
        ArtefactSetTemplateCategoryName = "T-SQL",
        ParentArtefactSetTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS-NET6",
        Sequence = 2
    };
}
