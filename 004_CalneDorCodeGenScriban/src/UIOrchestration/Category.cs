/*
 * Describes the UI orchestration category, code "ITEMS-CSHARP-UIORCH" and display name "UI
 * Control", beneath "ITEMS-CSHARP". The CSLA category names this code as its parent.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.UIOrchestration
{
    class Category: IArtefactTemplateCategoryDefinitionFactory
    {

        public const string CategoryCode = "ITEMS-CSHARP-UIORCH";

        /// <summary>
        /// Sequence 5 here matches the CSLA category below it. DefaultIsEnabled is left unset.
        /// </summary>
        public ArtefactTemplateCategoryDefinition GetDefinition()
            => new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "UI Control",
                ParentArtefactTemplateCategoryCode = "ITEMS-CSHARP",
                Sequence = 5
             };
    }
}
