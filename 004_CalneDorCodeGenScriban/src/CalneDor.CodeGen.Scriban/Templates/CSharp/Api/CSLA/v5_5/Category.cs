/*
 * Declares the v5.5 category under the CSLA API category; the DataPortal template factories in
 * this namespace attach to it through Category.CategoryCode.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.Api.CSLA.v5_5
{
    class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// The v6_0 sibling uses the same parent with Sequence 2, against 1 here.
        /// </summary>
        public const string CategoryCode = "ITEMS-CSHARP-API-CSLA-v5_5";

        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            return new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "v5.5",
                ParentArtefactTemplateCategoryCode = "ITEMS-CSHARP-API-CSLA",
                Sequence = 1
            };
        }
    }
}
