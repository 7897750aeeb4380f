/*
 * Declares the _Imports.razor item for a plain Blazor WASM project. It has one Namespace parameter
 * taken by default from an ancestor, it is in category ITEMS-UI-BLAZOR-NET6-WASM with Sequence 2,
 * and it starts disabled.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM
{
    class ImportsRazor : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// The template code has no CSLA or SERVER segment, and that sets it apart from the other
        /// two ImportsRazor definitions.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-WASM-IMPORTS_RAZOR";
        /// <summary>
        /// The template path sits one namespace level above the CSLA variant
        /// (WASM.Imports.razor.txt, not WASM.CSLA.Imports.razor.txt).
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() => new ArtefactTemplateDefinition()
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "_Imports.razor",
            ArtefactTemplateDescription = "A Blazor Imports Component, for Importing Namespaces",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM.Imports.razor.txt",
            RequiresDataStructure = false,
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "_Imports.razor",
            ArtefactSummaryTemplate = "A Blazor Imports component, used for importing namespaces",
            OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
            OutputEncodingCode = "UTF8",
            ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-WASM",
            DefaultIsEnabled = false,
            Sequence = 2,
            Properties = {
                new ArtefactTemplatePropertyDefinition()
                {
                    // The component namespace defaults to the ancestor Namespace placeholder and
                    // has no friendly name.
                    ParameterName = "Namespace",
                    ParameterDescription = "The namespace of the component",
                    EditorTypeCode = "TEXTBOX",
                    DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                },
            },
        };
    }
}
