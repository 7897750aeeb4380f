/*
 * Describes the CSLA v6.0 category under "ITEMS-CSHARP-UIORCH-CSLA". The version is written "v6_0"
 * in the code and namespace but "v6.0" in the display name.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.UIOrchestration.CSLA.v6_0
{
    class Category: IArtefactTemplateCategoryDefinitionFactory
    {

        public const string CategoryCode = "ITEMS-CSHARP-UIORCH-CSLA-v6_0";

        /// <summary>
        /// Sequence is 2 here, against 5 for the v5.5 category under the same CSLA parent.
        /// </summary>
        public ArtefactTemplateCategoryDefinition GetDefinition()
            => new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "v6.0",
                ParentArtefactTemplateCategoryCode = "ITEMS-CSHARP-UIORCH-CSLA",
                Sequence = 2
             };
    }
}
