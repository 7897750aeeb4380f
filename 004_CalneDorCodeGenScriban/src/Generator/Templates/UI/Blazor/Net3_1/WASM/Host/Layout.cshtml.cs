/*
 * Defines the _Layout.cshtml template that hosts a Blazor WebAssembly app, as constant data with
 * no properties, encoded as UTF8BOM.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Scriban.Support;
using static CalneDor.CodeGen.Scriban.Support.GlobalSupport;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM.Host
{
    //  ReSharper disable once UnusedType.Global
    //  ReSharper disable once ClassNeverInstantiated.Global
    internal class LayoutCSHTML : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Becomes ArtefactTemplateCode for this definition, while the class itself is named
        /// LayoutCSHTML, not after the file.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-WASM-HOST-LAYOUT_CSHTML";

        /// <summary>
        /// Builds a new definition from literals on each call.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
        {
            // Category here is the one declared in the WASM.Host namespace, not WASM.Host.CSLA.
            // Sequence is 3, and the output file is "<OutputFolder>\_Layout.cshtml", with no
            // extension added.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "_Layout.cshtml",
                ArtefactTemplateDescription = "_Layout.cshtml, used as the host page for the WebAssembly application",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.WASM.Host.Layout.cshtml.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = LanguageCodes.CSHARP,
                ArtefactTypeCode = ArtefactTypeCodes.ITEM,
                ArtefactNameTemplate = "_Layout.cshtml",
                ArtefactSummaryTemplate = "A razor layout page that hosts the WebAssembly application",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = OutputEncodingCodes.UTF8BOM,
                ArtefactTemplateCategoryCode = Category.CategoryCode,
                DefaultIsEnabled = false,
                Sequence = 3
            };
        }
    }
}
