/*
 * Declares the CSLA category under ITEMS-CSHARP-API, which is the code of the C# API category,
 * with Sequence 1.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.Api.CSLA
{
    class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// The v5_5 and v6_0 categories name this exact string as their parent, so both must change
        /// with it.
        /// </summary>
        public const string CategoryCode = "ITEMS-CSHARP-API-CSLA";

        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            return new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "CSLA",
                ParentArtefactTemplateCategoryCode = "ITEMS-CSHARP-API",
                Sequence = 1
            };
        }
    }
}
