/*
 * Supplies a fresh category definition on each call: code SOLUTIONS-CSLA-v5_5, display name v5.5,
 * placed under the SOLUTIONS-CSLA parent with Sequence 1.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

#nullable enable

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Solutions.CSLA.v5_5
{
    [ArtefactSetTemplateCategory]
    internal class Category : IArtefactSetTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// A public constant, so another definition can name this category as its parent without
        /// repeating the literal, as the Blazor categories do with their own parents.
        /// </summary>
        public const string CategoryCode = "SOLUTIONS-CSLA-v5_5";

        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            var retVal = new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "v5.5",
                ParentArtefactSetTemplateCategoryCode = "SOLUTIONS-CSLA",
                Sequence = 1
            };

            return retVal;
        }
    }
}
