/*
 * Defines the appsettings.development.json template for Blazor Server, with a single editable
 * DatabaseName property whose default is "Demo". GetDefinition returns the whole definition,
 * property list included, as one object.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Scriban.Support;
using static CalneDor.CodeGen.Scriban.Support.GlobalSupport;
using System.Collections.Generic;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.Server
{
    //  ReSharper disable once UnusedType.Global
    //  ReSharper disable once ClassNeverInstantiated.Global
    internal class AppSettingsDevelopmentJson : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Becomes ArtefactTemplateCode and differs from the AppSettingsJson code only by the _DEV
        /// segment, so the two appsettings templates stay distinct.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-SERVER-APPSETTINGS_DEV_JSON";

        /// <summary>
        /// Builds a new definition on every call, including a new Properties list, so a caller that
        /// edits the list does not affect later calls.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
        {
            // Sequence 2 places it between App.razor (1) and appsettings.json (3) in the Server
            // category. The output name adds no extension, because ArtefactNameTemplate already
            // ends in .json.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "appsettings.development.json",
                ArtefactTemplateDescription = "An appsettings.json File for Development",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.Server.appsettings.development.json.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = LanguageCodes.CSHARP,
                ArtefactTypeCode = ArtefactTypeCodes.ITEM,
                ArtefactNameTemplate = "appsettings.development.json",
                ArtefactSummaryTemplate = "An appsettings.json file, used for app settings for the development environment, including logging configuration",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = OutputEncodingCodes.UTF8,
                ArtefactTemplateCategoryCode = Category.CategoryCode,
                DefaultIsEnabled = false,
                Sequence = 2,
                Properties = new List<ArtefactTemplatePropertyDefinition>()
                {
                    new ArtefactTemplatePropertyDefinition
                    {
                        // Unlike the Namespace properties elsewhere, the default "Demo" is a plain
                        // literal with no placeholder, so it does not depend on any ancestor
                        // value.
                        ParameterName = "DatabaseName",
                        ParameterFriendlyName = "Database Name",
                        ParameterDescription = "The name of the database that will be accessed by this project",
                        EditorTypeCode = EditorTypeCodes.TEXTBOX,
                        DefaultValueTemplate = "Demo"
                    }
                }
            };
        }
    }
}
