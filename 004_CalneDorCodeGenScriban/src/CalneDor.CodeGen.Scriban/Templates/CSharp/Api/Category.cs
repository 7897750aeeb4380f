/*
 * Declares the C# API category under ITEMS-CSHARP; it is the parent that the CSLA API category
 * names.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;
namespace CalneDor.CodeGen.Scriban.Templates.CSharp.Api
{
    class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// The CSLA API category repeats this string as a literal parent code, so the two must be
        /// changed together.
        /// </summary>
        public const string CategoryCode = "ITEMS-CSHARP-API";

        public ArtefactTemplateCategoryDefinition GetDefinition()
        {
            return new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "API",
                ParentArtefactTemplateCategoryCode = "ITEMS-CSHARP",
                Sequence = 1
            };
        }
    }
}
