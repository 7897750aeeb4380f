/*
 * Defines the Error.cshtml Razor error page template for Blazor Server as constant data with no
 * properties, encoded as UTF8BOM.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Scriban.Support;
using static CalneDor.CodeGen.Scriban.Support.GlobalSupport;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.Server
{
    //  ReSharper disable once UnusedType.Global
    //  ReSharper disable once ClassNeverInstantiated.Global
    internal class ErrorCshtml : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Becomes ArtefactTemplateCode; it must stay unique among the Server templates, where it
        /// sits beside the HOST_CSHTML and APP_RAZOR codes.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-ERROR_CSHTML";

        /// <summary>
        /// Builds a new definition from literals on each call.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
        {
            // Sequence 4 lies between appsettings.json (3) and _Host.cshtml (5) in the Server
            // category. The output keeps the name "Error.cshtml" inside the ancestor's
            // OutputFolder.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Error.cshtml",
                ArtefactTemplateDescription = "A Razor Error Page",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.Server.Error.cshtml.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = LanguageCodes.CSHARP,
                ArtefactTypeCode = ArtefactTypeCodes.ITEM,
                ArtefactNameTemplate = "Error.cshtml",
                ArtefactSummaryTemplate = "A Razor error page, shown if there is an error outside of Blazor",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = OutputEncodingCodes.UTF8BOM,
                ArtefactTemplateCategoryCode = Category.CategoryCode,
                DefaultIsEnabled = false,
                Sequence = 4
            };
        }
    }
}
