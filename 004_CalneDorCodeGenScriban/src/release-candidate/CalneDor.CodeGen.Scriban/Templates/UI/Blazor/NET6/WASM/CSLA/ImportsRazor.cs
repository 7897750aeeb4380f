/*
 * Declares the _Imports.razor item for a CSLA-based Blazor WASM project. Besides the component
 * namespace, which is prefilled from an ancestor Namespace property, it offers ten more namespace
 * parameters numbered 1 to 10. Each of these starts with an empty default and is edited in a text
 * box. All parameters are declared inline in one collection initializer, so the order they are
 * written in is the order they are added. The item is second by Sequence in the CSLA category,
 * where Program is first, and it starts disabled.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM.CSLA
{
    /// <summary>
    /// The class shares its name with the server and plain WASM ImportsRazor classes, and only its
    /// namespace keeps it apart. A maintainer must check the namespace before editing, because the
    /// three bodies look almost the same.
    /// </summary>
    class ImportsRazor : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// The template code adds a CSLA segment to the WASM imports code, which keeps it unique
        /// among the three imports templates.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-WASM-CSLA-IMPORTS_RAZOR";
        /// <summary>
        /// Only the template path and the category code tie this definition to CSLA. The artefact
        /// name and the output naming match the other imports items, so rendering would write
        /// _Imports.razor into whichever OutputFolder resolves.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() => new ArtefactTemplateDefinition()
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "_Imports.razor",
            ArtefactTemplateDescription = "A Blazor Imports Component, for Importing Namespaces",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM.CSLA.Imports.razor.txt",
            RequiresDataStructure = false,
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "_Imports.razor",
            ArtefactSummaryTemplate = "A Blazor Imports component, used for importing namespaces",
            OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
            OutputEncodingCode = "UTF8",
            ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-WASM-CSLA",
            DefaultIsEnabled = false,
            Sequence = 2,
            Properties = {
                new ArtefactTemplatePropertyDefinition()
                {
                    // This first entry is the component namespace and has no friendly name.
                    // Namespace1 to Namespace10 follow it, each with a friendly name and an
                    // ordinal description. Adding an eleventh means adding another initializer
                    // entry here in the same shape; nothing numbers the entries automatically.
                    ParameterName = "Namespace",
                    ParameterDescription = "The namespace of the component",
                    EditorTypeCode = "TEXTBOX",
                    DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                },
                new ArtefactTemplatePropertyDefinition()
                {
                    ParameterName = "Namespace1",
                    ParameterFriendlyName = "Namespace 1",
                    ParameterDescription = "The first additional namespace to be imported",
                    DefaultValueTemplate = "",
                    EditorTypeCode = "TEXTBOX",
                },
                new ArtefactTemplatePropertyDefinition()
                {
                    ParameterName = "Namespace2",
                    ParameterFriendlyName = "Namespace 2",
                    ParameterDescription = "The second additional namespace to be imported",
                    EditorTypeCode = "TEXTBOX",
                    DefaultValueTemplate = "",
                },
                new ArtefactTemplatePropertyDefinition()
                {
                    ParameterName = "Namespace3",
                    ParameterFriendlyName = "Namespace 3",
                    ParameterDescription = "The third additional namespace to be imported",
                    EditorTypeCode = "TEXTBOX",
                    DefaultValueTemplate = "",
                },
                new ArtefactTemplatePropertyDefinition()
                {
                    ParameterName = "Namespace4",
                    ParameterFriendlyName = "Namespace 4",
                    ParameterDescription = "The fourth additional namespace to be imported",
                    EditorTypeCode = "TEXTBOX",
                    DefaultValueTemplate = "",
                },
                new ArtefactTemplatePropertyDefinition()
                {
                    ParameterName = "Namespace5",
                    ParameterFriendlyName = "Namespace 5",
                    ParameterDescription = "The fifth additional namespace to be imported",
                    EditorTypeCode = "TEXTBOX",
                    DefaultValueTemplate = "",
                },
                new ArtefactTemplatePropertyDefinition()
                {
                    ParameterName = "Namespace6",
                    ParameterFriendlyName = "Namespace 6",
                    ParameterDescription = "The sixth additional namespace to be imported",
                    EditorTypeCode = "TEXTBOX",
                    DefaultValueTemplate = "",
                },
                new ArtefactTemplatePropertyDefinition()
                {
                    ParameterName = "Namespace7",
                    ParameterFriendlyName = "Namespace 7",
                    ParameterDescription = "The seventh additional namespace to be imported",
                    EditorTypeCode = "TEXTBOX",
                    DefaultValueTemplate = "",
                },
                new ArtefactTemplatePropertyDefinition()
                {
                    ParameterName = "Namespace8",
                    ParameterFriendlyName = "Namespace 8",
                    ParameterDescription = "The eighth additional namespace to be imported",
                    EditorTypeCode = "TEXTBOX",
                    DefaultValueTemplate = "",
                },
                new ArtefactTemplatePropertyDefinition()
                {
                    ParameterName = "Namespace9",
                    ParameterFriendlyName = "Namespace 9",
                    ParameterDescription = "The ninth additional namespace to be imported",
                    EditorTypeCode = "TEXTBOX",
                    DefaultValueTemplate = "",
                },
                new ArtefactTemplatePropertyDefinition()
                {
                    ParameterName = "Namespace10",
                    ParameterFriendlyName = "Namespace 10",
                    ParameterDescription = "The tenth additional namespace to be imported",
                    EditorTypeCode = "TEXTBOX",
                    DefaultValueTemplate = "",
                },
            },
        };
    }
}
