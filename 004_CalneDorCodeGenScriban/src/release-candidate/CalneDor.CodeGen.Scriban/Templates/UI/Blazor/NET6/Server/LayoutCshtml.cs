/*
 * Declares the _Layout.cshtml Razor Pages layout item in the server category. It takes two
 * parameters, both defaulted from ancestor properties: a namespace and an assembly name. Its
 * definition sets no DefaultIsEnabled value, unlike its siblings.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server
{
    class LayoutCshtml : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// The server code and the WASM host code for _Layout.cshtml differ only in their middle
        /// segments, and each class holds its own constant.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-LAYOUT_CSHTML";
        /// <summary>
        /// Sequence 5 is the same value that HostCshtml uses in this category.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() => new ArtefactTemplateDefinition()
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "_Layout.cshtml",
            ArtefactTemplateDescription = "A Razor Pages Layout Page",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server.Layout.cshtml.txt",
            RequiresDataStructure = false,
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "_Layout.cshtml",
            ArtefactSummaryTemplate = "A Razor page, used to lay out a Razor Pages application",
            OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
            OutputEncodingCode = "UTF8BOM",
            ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-SERVER",
            Sequence = 5,
            Properties = {
                new ArtefactTemplatePropertyDefinition()
                {
                    // Namespace comes from the ancestor Namespace property. AssemblyName, declared
                    // next, comes from the ancestor ProjectArtefactName property. For example, a
                    // project artefact named Demo.Web would prefill AssemblyName with Demo.Web,
                    // and both values are edited in text boxes.
                    ParameterName = "Namespace",
                    ParameterFriendlyName = "Namespace",
                    ParameterDescription = "The namespace for the generated class",
                    DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                    EditorTypeCode = "TEXTBOX",
                },
                new ArtefactTemplatePropertyDefinition()
                {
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
