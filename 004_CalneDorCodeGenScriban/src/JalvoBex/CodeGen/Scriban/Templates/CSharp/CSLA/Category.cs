/*
 * Supplies the CSLA category beneath the parent code ITEMS-CSHARP. It is the parent that the v6_0
 * category names in its own definition.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA
{
    internal class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS-CSHARP-CSLA";
        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            // Sequence 2 orders it among the categories that share the ITEMS-CSHARP parent.
            return new ArtefactTemplateCategoryDefinition()
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "CSLA",
                ParentArtefactTemplateCategoryCode = "ITEMS-CSHARP",
                Sequence = 2
            };
        }
    }
}
