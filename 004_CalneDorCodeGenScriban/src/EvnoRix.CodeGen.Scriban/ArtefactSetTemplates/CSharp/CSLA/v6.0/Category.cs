/*
 * Supplies the v6.0 category node beneath the CSLA node; four template sets in this document file
 * themselves under its code.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;


namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.CSharp.CSLA.v6_0

{
    class Category : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS-CSHARP-CSLA-v6_0";

        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            // Takes Sequence 2, where the v5.5 sibling under the same parent takes 1.
            return new ArtefactSetTemplateCategoryDefinition()
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "v6.0",
                ParentArtefactSetTemplateCategoryCode = "ITEMS-CSHARP-CSLA",
                Sequence = 2
            };
        }
    }
}
