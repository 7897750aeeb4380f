/*
 * Defines a template for the C# interface "INavigator", which describes the navigation behaviours
 * view models can use, in the UI orchestration category. The template needs no data structure and
 * has a single Namespace parameter. GetDefinition returns a new definition on each call.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.UIOrchestration
{
    class NavigatorInterface: IArtefactTemplateDefinitionFactory
    {

        public const string TemplateCode = "BI-SCRIB-CSHARP-UIORCH-INAVIGATOR";

        /// <summary>
        /// The resource path ends in "INavigator.txt" and the artefact name is "INavigator".
        /// Neither follows the class name NavigatorInterface, unlike most templates here, whose
        /// resource file matches their class name.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
                    => new ArtefactTemplateDefinition
                    {
                        ArtefactTemplateCode = TemplateCode,
                        ArtefactTemplateName = "Navigator interface",
                        ArtefactTemplateDescription = "Navigator interface",
                        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.UIOrchestration.INavigator.txt",
                        PrimaryLanguageCode = "CSHARP",
                        ArtefactTypeCode = "ITEM",
                        ArtefactNameTemplate = "INavigator",
                        ArtefactSummaryTemplate = "A C# interface defining the behaviours available for navigation from ViewModels",
                        OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}.cs",
                        OutputEncodingCode = "UTF8BOM",
                        ArtefactTemplateCategoryCode = "ITEMS-CSHARP-UIORCH",
                        Properties = {
                            new (){
                                // Namespace defaults to the Namespace property taken from an
                                // ancestor, as it does in the Navigator template.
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
