/*
 * Defines the "Solutions" category directly under Built In, linked through
 * BuiltInCategory.CategoryCode.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates
{
    internal class SolutionsCategory
        : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "BUILT_IN-SOLUTIONS";
        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            // Sequence 3 follows Items (1) and Projects (2) among the children of Built In.
            return new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "Solutions",
                ParentArtefactSetTemplateCategoryCode = BuiltInCategory.CategoryCode,
                Sequence = 3
            };
        }
    }
}
