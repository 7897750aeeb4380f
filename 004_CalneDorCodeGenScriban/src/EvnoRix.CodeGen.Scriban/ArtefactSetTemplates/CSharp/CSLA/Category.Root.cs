/*
 * Supplies the CSLA node of the artefact set template category tree; each GetDefinition call
 * builds a fresh definition, and the v5.5 and v6.0 categories name this node's code as their
 * parent.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.CSharp.CSLA
{
    class Category : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "ITEMS-CSHARP-CSLA";

        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            return new ArtefactSetTemplateCategoryDefinition()
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "CSLA",
                ParentArtefactSetTemplateCategoryCode = "ITEMS_CSHARP",
                Sequence = 1
            };
        }
    }
}
