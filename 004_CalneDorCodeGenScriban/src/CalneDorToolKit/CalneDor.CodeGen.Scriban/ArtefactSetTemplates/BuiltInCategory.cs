/*
 * Defines the "Built In" category, to which Items, Projects and Solutions each point through this
 * class's CategoryCode constant.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates
{
    internal class BuiltInCategory
        : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "BUILT_IN";
        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            // The parent code is string.Empty, while every other category here names a parent
            // through another class's constant.
            return new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "Built In",
                ParentArtefactSetTemplateCategoryCode = string.Empty,
                Sequence = 1
            };
        }
    }
}
