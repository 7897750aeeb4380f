/*
 * Declares the Data Access template category as a definition factory. Each GetDefinition call
 * builds a new definition, and other categories and set templates point at it by its exact code
 * string.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.CSharp;

internal class DataAccessCategory : IArtefactSetTemplateCategoryDefinitionFactory
{
    public const string CategoryCode = "ITEMS-CSHARP-DATA_ACCESS";
    public ArtefactSetTemplateCategoryDefinition GetDefinition() => new()
    {
        ArtefactSetTemplateCategoryCode = CategoryCode,
        ArtefactSetTemplateCategoryName = "Data Access",
        ParentArtefactSetTemplateCategoryCode = "ITEMS_CSHARP",
        Sequence = 2
    };
}
