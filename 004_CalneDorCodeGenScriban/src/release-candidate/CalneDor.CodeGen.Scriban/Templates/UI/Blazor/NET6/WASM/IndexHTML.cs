/*
 * Declares the host Index.html page item for a Blazor WASM app. It has one AssemblyName parameter
 * defaulted from the ancestor project artefact name. It is third by Sequence in category
 * ITEMS-UI-BLAZOR-NET6-WASM and starts disabled.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM
{
    class IndexHTML : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// The class name capitalises HTML, and the artefact name is Index.html with a capital I.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-WASM-INDEX_HTML";
        /// <summary>
        /// The output is UTF8 and named from the artefact name unchanged, for example
        /// wwwroot\Index.html when OutputFolder resolves to wwwroot.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() => new ArtefactTemplateDefinition()
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "Index.html",
            ArtefactTemplateDescription = "A host HTML page for a Blazor WASM app",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM.Index.html.txt",
            RequiresDataStructure = false,
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "Index.html",
            ArtefactSummaryTemplate = "The host HTML page for a Blazor WASM app",
            OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
            OutputEncodingCode = "UTF8",
            ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-WASM",
            DefaultIsEnabled = false,
            Sequence = 3,
            Properties = {
                new ArtefactTemplatePropertyDefinition()
                {
                    // The default comes from the ancestor ProjectArtefactName property, so a
                    // project artefact named Demo.Client would prefill Demo.Client here, editable
                    // in a text box.
                    ParameterName = "AssemblyName",
                    ParameterFriendlyName = "Assembly Name",
                    ParameterDescription = "The name of the assembly in which this item resides",
                    DefaultValueTemplate = "{{generation:ancestorProperty:ProjectArtefactName}}",
                    EditorTypeCode = "TEXTBOX",
                },
            },
        };
    }
}
