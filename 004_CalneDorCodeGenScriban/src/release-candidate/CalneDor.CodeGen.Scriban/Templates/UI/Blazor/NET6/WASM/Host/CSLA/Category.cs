/*
 * Declares the CSLA category under ITEMS-UI-BLAZOR-NET6-WASM-HOST, with Sequence 1, starting
 * disabled. Its display name, CSLA, is the same as that of the WASM CSLA category, and only the
 * code tells them apart.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM.Host.CSLA
{
    class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// Only the host CSLA Program definition shown here refers to this code, and it does so as
        /// a literal string.
        /// </summary>
        public const string CategoryCode = "ITEMS-UI-BLAZOR-NET6-WASM-HOST-CSLA";
        public ArtefactTemplateCategoryDefinition GetDefinition() => new ArtefactTemplateCategoryDefinition()
        {
            ArtefactTemplateCategoryCode = CategoryCode,
            ArtefactTemplateCategoryName = "CSLA",
            ParentArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-WASM-HOST",
            DefaultIsEnabled = false,
            Sequence = 1,
        };
    }
}
