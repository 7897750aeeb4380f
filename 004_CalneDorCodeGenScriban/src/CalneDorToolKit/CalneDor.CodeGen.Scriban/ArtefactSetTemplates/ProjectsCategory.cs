/*
 * Defines the "Projects" category directly under Built In, linked through
 * BuiltInCategory.CategoryCode.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates
{
    internal class ProjectsCategory
        : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "BUILT_IN-PROJECTS";
        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            // Sequence 2 sits between Items (1) and Solutions (3), which share the same Built In
            // parent.
            return new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "Projects",
                ParentArtefactSetTemplateCategoryCode = BuiltInCategory.CategoryCode,
                Sequence = 2
            };
        }
    }
}
