/*
 * Declares the Program.cs item for a CSLA-based Blazor WASM app. It has one Namespace parameter,
 * taken by default from an ancestor. It is first by Sequence in the CSLA category and starts
 * disabled.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM.CSLA
{
    /// <summary>
    /// The class is named Program, like the WASM host CSLA class, and only its namespace separates
    /// the two.
    /// </summary>
    class Program : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// The host CSLA Program template uses a similar code that adds a HOST segment.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-WASM-CSLA-PROGRAM";
        /// <summary>
        /// Here the artefact name is Program with no extension, and the output naming template adds
        /// .cs. For example, an OutputFolder of Client gives Client\Program.cs, written as UTF8BOM.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() => new ArtefactTemplateDefinition()
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "Program.cs",
            ArtefactTemplateDescription = "Program.cs, for Initialisation And Startup Management",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.WASM.CSLA.Program.txt",
            RequiresDataStructure = false,
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "Program",
            ArtefactSummaryTemplate = "A C# class, used for initialisation of a Blazor WASM app",
            OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}.cs",
            OutputEncodingCode = "UTF8BOM",
            ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-WASM-CSLA",
            DefaultIsEnabled = false,
            Sequence = 1,
            Properties = {
                new ArtefactTemplatePropertyDefinition()
                {
                    // The namespace placeholder is resolved from an ancestor in the same way as
                    // the other Namespace parameters, and the value can be edited in a text box.
                    ParameterName = "Namespace",
                    ParameterDescription = "The namespace of the class",
                    DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                    EditorTypeCode = "TEXTBOX",
                },
            },
        };
    }
}
