/*
 * Describes the UI project category, code PROJECTS-UI, as the third child (Sequence 3) of
 * BUILT_IN-PROJECTS.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

#nullable enable

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects
{
    [ArtefactSetTemplateCategory]
    internal class UICategory : IArtefactSetTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// BlazorCategory reads this constant as its parent code, so changing the value here moves
        /// Blazor along with it.
        /// </summary>
        public const string CategoryCode = "PROJECTS-UI";

        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            var retVal = new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "UI",
                ParentArtefactSetTemplateCategoryCode = "BUILT_IN-PROJECTS",
                Sequence = 3
            };

            return retVal;
        }
    }
}
