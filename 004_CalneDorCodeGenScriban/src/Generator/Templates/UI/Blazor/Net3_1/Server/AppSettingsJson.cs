/*
 * Defines the appsettings.json template for Blazor Server as constant data with no properties, so
 * the template receives only what the generation context supplies.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Scriban.Support;
using static CalneDor.CodeGen.Scriban.Support.GlobalSupport;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.Server
{
    //  ReSharper disable once UnusedType.Global
    //  ReSharper disable once ClassNeverInstantiated.Global
    internal class AppSettingsJson : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Stored as ArtefactTemplateCode; it must stay different from the APPSETTINGS_DEV_JSON
        /// code of the development variant.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-APPSETTINGS_JSON";

        /// <summary>
        /// Returns a new definition built from literals on each call.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
        {
            // Sequence 3 follows the development settings file (2) in the Server category. The
            // output is written as "<OutputFolder>\appsettings.json", because the name template is
            // used unchanged.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "appsettings.json",
                ArtefactTemplateDescription = "An appsettings.json File",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.Server.appsettings.json.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = LanguageCodes.CSHARP,
                ArtefactTypeCode = ArtefactTypeCodes.ITEM,
                ArtefactNameTemplate = "appsettings.json",
                ArtefactSummaryTemplate = "An appsettings.json file, used for app settings that need to edited at runtime, including logging configuration",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = OutputEncodingCodes.UTF8,
                ArtefactTemplateCategoryCode = Category.CategoryCode,
                DefaultIsEnabled = false,
                Sequence = 3
            };
        }
    }
}
