/*
 * Defines the top Built In template category. Its parent code is an empty string, and
 * ItemsCategory names BUILT_IN as its own parent.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates
{
    internal class BuiltInCategory : IArtefactTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "BUILT_IN";
        /// <summary>
        /// Each call builds and returns a new definition object.
        /// </summary>
        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            return new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "Built In",
                ParentArtefactTemplateCategoryCode = string.Empty,
                Sequence = 1
            };
        }
    }
}
