/*
 * Declares the base appsettings.json item for a Blazor NET6 server project, with no parameters. It
 * is third by Sequence among the server templates and starts disabled.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server
{
    class AppSettingsJson : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-APPSETTINGS_JSON";
        /// <summary>
        /// The output is written as UTF8, while the cshtml items in this category use the UTF8BOM
        /// code. The file name comes straight from the artefact name, with no extension added.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() => new ArtefactTemplateDefinition()
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "appsettings.json",
            ArtefactTemplateDescription = "An appsettings.json File",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server.appsettings.json.txt",
            RequiresDataStructure = false,
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "appsettings.json",
            ArtefactSummaryTemplate = "An appsettings.json file, used for app settings that need to edited at runtime, including logging configuration",
            OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
            OutputEncodingCode = "UTF8",
            ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-SERVER",
            DefaultIsEnabled = false,
            Sequence = 3,
        };
    }
}
