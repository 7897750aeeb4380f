/*
 * Declares the Razor Error.cshtml item for a Blazor NET6 server project. The item takes no
 * parameters, starts disabled and has Sequence 4 in the server category.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server
{
    class ErrorCshtml : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// This code differs from the WASM host Error.cshtml code only by its SERVER segment. That
        /// difference keeps the two same-named items distinct.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-ERROR_CSHTML";
        /// <summary>
        /// UTF8BOM is chosen here, as for the other cshtml items, whereas the razor and json items
        /// use UTF8.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() => new ArtefactTemplateDefinition()
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "Error.cshtml",
            ArtefactTemplateDescription = "A Razor Error Page",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server.Error.cshtml.txt",
            RequiresDataStructure = false,
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "Error.cshtml",
            ArtefactSummaryTemplate = "A Razor error page, shown if there is an error outside of Blazor",
            OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
            OutputEncodingCode = "UTF8BOM",
            ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-SERVER",
            DefaultIsEnabled = false,
            Sequence = 4,
        };
    }
}
