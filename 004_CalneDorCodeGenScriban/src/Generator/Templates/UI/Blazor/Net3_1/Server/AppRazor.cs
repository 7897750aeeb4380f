/*
 * Defines the App.razor template for Blazor Server as a fixed ArtefactTemplateDefinition and
 * exposes it through IArtefactTemplateDefinitionFactory. The definition needs no data structure
 * and has no properties.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Scriban.Support;
using static CalneDor.CodeGen.Scriban.Support.GlobalSupport;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.Server
{
    //  ReSharper disable once UnusedType.Global
    //  ReSharper disable once ClassNeverInstantiated.Global
    internal class AppRazor : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Copied into ArtefactTemplateCode, so changing it changes the code by which this
        /// definition is identified.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-APP_RAZOR";

        /// <summary>
        /// Each call builds a new definition from literals only, so separate calls share no
        /// instance.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
        {
            // Category here is the Server category, code ITEMS-UI-BLAZOR-NET3_1-SERVER. The output
            // name joins the ancestor's OutputFolder and the artefact name with a backslash,
            // giving for example "<folder>\App.razor".
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "App.razor",
                ArtefactTemplateDescription = "A Blazor App Component, for App Bootstrapping",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.Server.App.razor.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = LanguageCodes.CSHARP,
                ArtefactTypeCode = ArtefactTypeCodes.ITEM,
                ArtefactNameTemplate = "App.razor",
                ArtefactSummaryTemplate = "A Blazor App component, used for bootstrapping a Blazor app",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = OutputEncodingCodes.UTF8,
                ArtefactTemplateCategoryCode = Category.CategoryCode,
                DefaultIsEnabled = false,
                Sequence = 1
            };
        }
    }
}
