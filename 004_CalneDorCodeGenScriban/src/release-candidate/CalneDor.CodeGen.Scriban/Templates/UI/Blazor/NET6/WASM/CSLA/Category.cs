/*
 * Declares the CSLA category under the parent code ITEMS-UI-BLAZOR-NET6-WASM, with Sequence 1,
 * starting disabled.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM.CSLA
{
    class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// The CSLA templates for WASM repeat this exact string in their
        /// ArtefactTemplateCategoryCode literals, so a rename has to be made in each place.
        /// </summary>
        public const string CategoryCode = "ITEMS-UI-BLAZOR-NET6-WASM-CSLA";
        public ArtefactTemplateCategoryDefinition GetDefinition() => new ArtefactTemplateCategoryDefinition()
        {
            ArtefactTemplateCategoryCode = CategoryCode,
            ArtefactTemplateCategoryName = "CSLA",
            ParentArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-WASM",
            DefaultIsEnabled = false,
            Sequence = 1,
        };
    }
}
