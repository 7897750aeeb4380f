/*
 * Declares the Razor Error.cshtml item for the web app that hosts a Blazor WASM client. It takes
 * no parameters, is first by Sequence in the Host category, and starts disabled.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM.Host
{
    class ErrorCshtml : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// This code differs from the server Error.cshtml code by the WASM-HOST segment, and the
        /// two classes keep the same class name.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-WASM-HOST-ERROR_CSHTML";
        /// <summary>
        /// The output is written as UTF8BOM under the file name Error.cshtml.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() => new ArtefactTemplateDefinition()
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "Error.cshtml",
            ArtefactTemplateDescription = "A Razor Error Page",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM.Host.Error.cshtml.txt",
            RequiresDataStructure = false,
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "Error.cshtml",
            ArtefactSummaryTemplate = "A Razor error page, shown if there is an error in the host application",
            OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
            OutputEncodingCode = "UTF8BOM",
            ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-WASM-HOST",
            DefaultIsEnabled = false,
            Sequence = 1,
        };
    }
}
