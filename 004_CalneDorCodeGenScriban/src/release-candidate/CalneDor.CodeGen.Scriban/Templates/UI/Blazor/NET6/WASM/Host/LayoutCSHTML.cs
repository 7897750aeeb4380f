/*
 * Declares the _Layout.cshtml item for the web app that hosts a Blazor WASM client. It takes no
 * parameters, is third by Sequence in the Host category, and starts disabled.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM.Host
{
    class LayoutCSHTML : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// The class name capitalises CSHTML, unlike the server LayoutCshtml class. The two live in
        /// different namespaces and have different codes.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-WASM-HOST-LAYOUT_CSHTML";
        /// <summary>
        /// Unlike the server layout, this definition declares no Namespace or AssemblyName
        /// parameters. The output is written as UTF8BOM.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() => new ArtefactTemplateDefinition()
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "_Layout.cshtml",
            ArtefactTemplateDescription = "_Layout.cshtml, used as the host page for the WebAssembly application",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM.Host.Layout.cshtml.txt",
            RequiresDataStructure = false,
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "_Layout.cshtml",
            ArtefactSummaryTemplate = "A razor layout page that hosts the WebAssembly application",
            OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
            OutputEncodingCode = "UTF8BOM",
            ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-WASM-HOST",
            DefaultIsEnabled = false,
            Sequence = 3,
        };
    }
}
