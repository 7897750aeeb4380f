/*
 * Declares the Host category, a sibling of CSLA under ITEMS-UI-BLAZOR-NET6-WASM, with Sequence 2,
 * starting disabled.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM.Host
{
    class Category : IArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// The host templates for Error.cshtml, launchSettings.json and _Layout.cshtml repeat this
        /// value as a literal string. They are numbered 1 to 3 by their Sequence values.
        /// </summary>
        public const string CategoryCode = "ITEMS-UI-BLAZOR-NET6-WASM-HOST";
        public ArtefactTemplateCategoryDefinition GetDefinition() => new ArtefactTemplateCategoryDefinition()
        {
            ArtefactTemplateCategoryCode = CategoryCode,
            ArtefactTemplateCategoryName = "Host",
            ParentArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-WASM",
            DefaultIsEnabled = false,
            Sequence = 2,
        };
    }
}
