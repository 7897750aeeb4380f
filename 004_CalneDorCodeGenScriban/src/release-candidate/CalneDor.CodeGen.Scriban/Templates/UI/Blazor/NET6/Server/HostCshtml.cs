/*
 * Declares the _Host.cshtml Razor page item that hosts a Blazor NET6 server app. It has one
 * Namespace parameter, which defaults to the Namespace property inherited from an ancestor, and
 * the item starts disabled.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server
{
    class HostCshtml : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// The template path on the next lines drops the leading underscore of the file name
        /// (Host.cshtml.txt), while the artefact name keeps it.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-HOST_CSHTML";
        /// <summary>
        /// If OutputFolder resolves to Pages, the artefact name _Host.cshtml gives the output path
        /// Pages\_Host.cshtml.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() => new ArtefactTemplateDefinition()
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "_Host.cshtml",
            ArtefactTemplateDescription = "A Blazor Host Page",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server.Host.cshtml.txt",
            RequiresDataStructure = false,
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "_Host.cshtml",
            ArtefactSummaryTemplate = "A Razor page, used to host a Blazor application",
            OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
            OutputEncodingCode = "UTF8BOM",
            ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-SERVER",
            DefaultIsEnabled = false,
            Sequence = 5,
            Properties = {
                new ArtefactTemplatePropertyDefinition()
                {
                    // The default is a placeholder, not a fixed value. For example, an ancestor
                    // Namespace of Demo.Web would prefill Demo.Web, which the user may then edit
                    // in a text box.
                    ParameterName = "Namespace",
                    ParameterFriendlyName = "Namespace",
                    ParameterDescription = "The namespace for the generated class",
                    DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                    EditorTypeCode = "TEXTBOX",
                },
            },
        };
    }
}
