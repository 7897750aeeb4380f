/*
 * Describes the "CSLA" category nested under "ITEMS-CSHARP-UIORCH", which is itself a child of
 * "ITEMS-CSHARP". This makes CSLA the third level of that chain.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.UIOrchestration.CSLA
{
    class Category: IArtefactTemplateCategoryDefinitionFactory
    {

        public const string CategoryCode = "ITEMS-CSHARP-UIORCH-CSLA";

        /// <summary>
        /// Sequence 5 equals that of its parent UI orchestration category and of its v5.5 child
        /// category.
        /// </summary>
        public ArtefactTemplateCategoryDefinition GetDefinition()
            => new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "CSLA",
                ParentArtefactTemplateCategoryCode = "ITEMS-CSHARP-UIORCH",
                Sequence = 5
             };
    }
}
