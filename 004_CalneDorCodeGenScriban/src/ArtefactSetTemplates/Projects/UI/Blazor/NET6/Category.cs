/*
 * Describes the .NET 6 category, code PROJECTS-UI-BLAZOR-NET6. It is nested under Blazor, which
 * sits under UI, which sits under BUILT_IN-PROJECTS.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

#nullable enable

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects.UI.Blazor.NET6
{
    [ArtefactSetTemplateCategory]
    internal class Category : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "PROJECTS-UI-BLAZOR-NET6";

        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            var retVal = new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = ".NET 6",
                ParentArtefactSetTemplateCategoryCode = BlazorCategory.CategoryCode,
                Sequence = 2
            };

            return retVal;
        }
    }
}
