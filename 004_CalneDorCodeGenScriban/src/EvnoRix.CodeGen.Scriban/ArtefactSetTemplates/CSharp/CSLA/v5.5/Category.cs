/*
 * Supplies the v5.5 category node beneath the CSLA node of the template category tree.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;


namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.CSharp.CSLA.v5_5

{
    class Category : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS-CSHARP-CSLA-v5_5";

        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            // The parent is named by a string literal rather than the CSLA class's constant, so if
            // either code changes, the other must be edited by hand.
            return new ArtefactSetTemplateCategoryDefinition()
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "v5.5",
                ParentArtefactSetTemplateCategoryCode = "ITEMS-CSHARP-CSLA",
                Sequence = 1
            };
        }
    }
}
