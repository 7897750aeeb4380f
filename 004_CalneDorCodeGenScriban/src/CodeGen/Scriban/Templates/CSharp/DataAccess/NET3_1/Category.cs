/*
 * Supplies the category entry labelled .NET 3.1 and places it under the parent code
 * ITEMS-CSHARP-DATA_ACCESS. The NET3_1 template definitions point to it through the same code
 * string.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess.NET3_1
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS-CSHARP-DATA_ACCESS-NET3_1";
        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            // The parent is referenced only by this string, not by a type. Sequence 1 sits ahead
            // of the NET6 category, which uses 2 under the same parent.
            return new ArtefactTemplateCategoryDefinition()
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = ".NET 3.1",
                ParentArtefactTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS",
                Sequence = 1
            };
        }
    }
}
