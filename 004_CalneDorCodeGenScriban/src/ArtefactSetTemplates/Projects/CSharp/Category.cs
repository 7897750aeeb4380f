/*
 * Describes the C# project category, code PROJECTS-CSHARP, as a child of BUILT_IN-PROJECTS with
 * Sequence 1.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

#nullable enable

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects
{
    [ArtefactSetTemplateCategory]
    internal class CSharpCategory : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "PROJECTS-CSHARP";

        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            var retVal = new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "C#",
                ParentArtefactSetTemplateCategoryCode = "BUILT_IN-PROJECTS",
                Sequence = 1
            };

            return retVal;
        }
    }
}
