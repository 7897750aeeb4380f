/*
 * Declares the development appsettings item for a Blazor NET6 server project, as data only. Beyond
 * the naming, encoding and category data that its sibling definitions also carry, it declares one
 * parameter for the database name. The template text is expected to use that parameter when it is
 * rendered.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server
{
    class AppSettingsDevelopmentJson : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// The code is a public constant, so other code can refer to this template without copying
        /// the string.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET6-SERVER-APPSETTINGS_DEV_JSON";
        /// <summary>
        /// For example, if the OutputFolder ancestor property resolves to Config, the output naming
        /// template yields Config\appsettings.development.json. The doubled backslash in the C#
        /// literal is a single path separator.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() => new ArtefactTemplateDefinition()
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "appsettings.development.json",
            ArtefactTemplateDescription = "An appsettings.json File for Development",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET6.Server.appsettings.development.json.txt",
            RequiresDataStructure = false,
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "appsettings.development.json",
            ArtefactSummaryTemplate = "An appsettings.json file, used for app settings for the development environment, including logging configuration",
            OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
            OutputEncodingCode = "UTF8",
            ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET6-SERVER",
            DefaultIsEnabled = false,
            Sequence = 2,
            Properties = {
                new ArtefactTemplatePropertyDefinition()
                {
                    // DatabaseName is prefilled with the literal Demo instead of a placeholder, so
                    // it does not pick up any ancestor setting, and it is edited in a text box.
                    ParameterName = "DatabaseName",
                    ParameterFriendlyName = "Database Name",
                    ParameterDescription = "The name of the database that will be accessed by this project",
                    EditorTypeCode = "TEXTBOX",
                    DefaultValueTemplate = "Demo",
                },
            },
        };
    }
}
