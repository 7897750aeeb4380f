/*
 * Describes the CSLA 6.0 text-serialization DataPortal controller template, which mirrors the 6.0
 * binary controller except for its code, names, description and template path.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.Api.CSLA.v6_0
{
    class DataPortalTextController : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Carries both the v6_0 segment and TEXT_, which sets it apart from the other three
        /// DataPortal controller codes.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-CSHARP-API-CSLA-v6_0-DATA_PORTAL_TEXT_CONTROLLER";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // ArtefactTemplatePath repeats this namespace and class name before .txt as a literal,
            // so moving or renaming the class does not change it; the category comes from this
            // namespace's Category.
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "DataPortal Text Controller",
                ArtefactTemplateDescription = "CSLA DataPortal Controller (Text Serialization)",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.Api.CSLA.v6_0.DataPortalTextController.txt",
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "DataPortalTextController",
                ArtefactSummaryTemplate = "A C# controller acting as an endpoint for the dataportal",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = Category.CategoryCode,
                Properties =
                {
                    new ArtefactTemplatePropertyDefinition()
                    {
                        // Unlike the CSLA object templates, the controller offers only this
                        // Namespace property and declares no helpers.
                        ParameterName = "Namespace",
                        ParameterFriendlyName = "Namespace",
                        ParameterDescription = "The namespace for the generated class",
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                        EditorTypeCode = "TEXTBOX"
                    }
                }
            };
        }
    }
}
