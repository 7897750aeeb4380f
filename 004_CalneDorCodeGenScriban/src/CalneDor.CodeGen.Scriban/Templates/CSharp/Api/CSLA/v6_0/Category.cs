/*
 * Declares the v6.0 category under the CSLA API category, and the DataPortal factories in its
 * namespace attach to it through Category.CategoryCode.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.Api.CSLA.v6_0
{
    class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// Sequence 2 follows the v5_5 sibling's 1 under the same parent.
        /// </summary>
        public const string CategoryCode = "ITEMS-CSHARP-API-CSLA-v6_0";

        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            return new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "v6.0",
                ParentArtefactTemplateCategoryCode = "ITEMS-CSHARP-API-CSLA",
                Sequence = 2
            };
        }
    }
}
