/*
 * Describes the CSLA v5.5 category under "ITEMS-CSHARP-UIORCH-CSLA". The version is written "v5_5"
 * in the code and namespace but "v5.5" in the display name.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.UIOrchestration.CSLA.v5_5
{
    class Category: IArtefactTemplateCategoryDefinitionFactory
    {

        public const string CategoryCode = "ITEMS-CSHARP-UIORCH-CSLA-v5_5";

        /// <summary>
        /// Sequence is 5 here, against 2 for the v6.0 category that has the same parent.
        /// </summary>
        public ArtefactTemplateCategoryDefinition GetDefinition()
            => new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "v5.5",
                ParentArtefactTemplateCategoryCode = "ITEMS-CSHARP-UIORCH-CSLA",
                Sequence = 5
             };
    }
}
