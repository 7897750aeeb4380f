/*
 * Defines the Items category under BUILT_IN. The UI category links to it by naming BUILT_IN-ITEMS
 * as its parent.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates
{
    internal class ItemsCategory : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// The code mixes an underscore and a hyphen, and child categories refer to it by this
        /// exact string.
        /// </summary>
        public const string CategoryCode = "BUILT_IN-ITEMS";
        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            return new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "Items",
                ParentArtefactTemplateCategoryCode = "BUILT_IN",
                Sequence = 1
            };
        }
    }
}
