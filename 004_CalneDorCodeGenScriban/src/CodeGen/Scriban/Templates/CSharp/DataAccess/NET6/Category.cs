/*
 * Supplies the category entry labelled .NET 6 under the parent code ITEMS-CSHARP-DATA_ACCESS. The
 * NET6 template definitions refer to it through this code.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess.NET6
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS-CSHARP-DATA_ACCESS-NET6";
        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            // Sequence 2 follows the .NET 3.1 category's 1 under the same parent string.
            return new ArtefactTemplateCategoryDefinition()
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = ".NET 6",
                ParentArtefactTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS",
                Sequence = 2
            };
        }
    }
}
