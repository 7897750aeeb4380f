/*
 * Describes a template category named "v6.0" under the CSLA solutions category, giving its code,
 * parent code and sort position.
 */
namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Solutions.CSLA.v6_0
{
    using CalneDor.CodeGen.Contracts.TemplateSources;
    using CalneDor.CodeGen.Templating.Discovery;

    internal class Category : IArtefactSetTemplateCategoryDefinitionFactory
    {
        public const string CategoryCode = "SOLUTIONS-CSLA-v6_0";
        /// <summary>
        /// Each call builds a new definition object, and the parent is linked only by its code
        /// string.
        /// </summary>
        public ArtefactSetTemplateCategoryDefinition GetDefinition() => new ArtefactSetTemplateCategoryDefinition
        {
            ArtefactSetTemplateCategoryCode = CategoryCode,
            ArtefactSetTemplateCategoryName = "v6.0",
            ParentArtefactSetTemplateCategoryCode = "SOLUTIONS-CSLA",
            Sequence = 2
        };
    }
}
