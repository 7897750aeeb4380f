/*
 * Describes the Blazor category, code PROJECTS-UI-BLAZOR, as a child of the UI category with
 * Sequence 3.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

#nullable enable

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.UI
{
    [ArtefactSetTemplateCategory]
    internal class BlazorCategory : IArtefactSetTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// The .NET 6 category uses this constant as its parent code.
        /// </summary>
        public const string CategoryCode = "PROJECTS-UI-BLAZOR";

        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            var retVal = new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "Blazor",
                ParentArtefactSetTemplateCategoryCode = UICategory.CategoryCode,
                Sequence = 3
            };

            return retVal;
        }
    }
}
