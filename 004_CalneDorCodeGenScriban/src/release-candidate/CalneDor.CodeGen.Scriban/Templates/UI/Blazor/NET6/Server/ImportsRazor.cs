/*
 * Declares the _Imports.razor item for a Blazor NET6 server project. It has one Namespace
 * parameter, taken by default from an ancestor. It is sixth by Sequence in the server category and
 * starts disabled.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server
{
    class ImportsRazor : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Classes named ImportsRazor also exist in the WASM and WASM CSLA namespaces. This code
        /// string is what tells this one apart from them.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-IMPORTS_RAZOR";
        /// <summary>
        /// The output name is the artefact name unchanged, so the file is written as _Imports.razor
        /// inside the resolved OutputFolder.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() => new ArtefactTemplateDefinition()
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "_Imports.razor",
            ArtefactTemplateDescription = "A Blazor Imports Component, for Importing Namespaces",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server.Imports.razor.txt",
            RequiresDataStructure = false,
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "_Imports.razor",
            ArtefactSummaryTemplate = "A Blazor Imports component, used for importing namespaces",
            OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
            OutputEncodingCode = "UTF8",
            ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-SERVER",
            DefaultIsEnabled = false,
            Sequence = 6,
            Properties = {
                new ArtefactTemplatePropertyDefinition()
                {
                    // Unlike most parameters here, this one sets no ParameterFriendlyName. Only
                    // its name, description, editor and default are given.
                    ParameterName = "Namespace",
                    ParameterDescription = "The namespace of the component",
                    EditorTypeCode = "TEXTBOX",
                    DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                },
            },
        };
    }
}
