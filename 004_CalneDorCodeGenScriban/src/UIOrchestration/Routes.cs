/*
 * Defines a template for a static C# class "Routes" holding route constants for a website, in the
 * UI orchestration category. The template needs no data structure and has a single Namespace
 * parameter. GetDefinition returns a new definition on each call.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.UIOrchestration
{
    class Routes: IArtefactTemplateDefinitionFactory
    {

        public const string TemplateCode = "BI-SCRIB-CSHARP-UIORCH-ROUTES";

        /// <summary>
        /// The artefact name is the fixed "Routes", so every generation from this template targets
        /// Routes.cs under the ancestor's OutputFolder. The resource path ends in "Routes.txt",
        /// matching the class name.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
                    => new ArtefactTemplateDefinition
                    {
                        ArtefactTemplateCode = TemplateCode,
                        ArtefactTemplateName = "Routes class",
                        ArtefactTemplateDescription = "Static class containing route definitions",
                        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.UIOrchestration.Routes.txt",
                        PrimaryLanguageCode = "CSHARP",
                        ArtefactTypeCode = "ITEM",
                        ArtefactNameTemplate = "Routes",
                        ArtefactSummaryTemplate = "A static class containing constants that define the navigable routes available in a website",
                        OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}.cs",
                        OutputEncodingCode = "UTF8BOM",
                        ArtefactTemplateCategoryCode = "ITEMS-CSHARP-UIORCH",
                        Properties = {
                            new (){
                                // Namespace is the only parameter and defaults to the ancestor's
                                // Namespace property through the placeholder.
                                ParameterName="Namespace",
                                ParameterFriendlyName = "Namespace",
                                ParameterDescription = "The namespace for the generated class",
                                DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                                EditorTypeCode="TEXTBOX"
                            }
                        }
                    };
    }
}
