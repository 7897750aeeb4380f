/*
 * Defines a template for a fixed-name C# class "Navigator" in the UI orchestration category. The
 * template needs no data structure and has a single Namespace parameter. GetDefinition returns a
 * new definition on each call.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.UIOrchestration
{
    class Navigator: IArtefactTemplateDefinitionFactory
    {

        public const string TemplateCode = "BI-SCRIB-CSHARP-UIORCH-NAVIGATOR";

        /// <summary>
        /// The summary ties this class to the INavigator interface emitted by the
        /// NavigatorInterface template. Both use the same output naming template, so with one
        /// OutputFolder they produce Navigator.cs and INavigator.cs side by side.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
                    => new ArtefactTemplateDefinition
                    {
                        ArtefactTemplateCode = TemplateCode,
                        ArtefactTemplateName = "Navigator class",
                        ArtefactTemplateDescription = "Navigator class implementation",
                        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.UIOrchestration.Navigator.txt",
                        PrimaryLanguageCode = "CSHARP",
                        ArtefactTypeCode = "ITEM",
                        ArtefactNameTemplate = "Navigator",
                        ArtefactSummaryTemplate = "A C# class providing a concrete implementation for INavigator",
                        OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}.cs",
                        OutputEncodingCode = "UTF8BOM",
                        ArtefactTemplateCategoryCode = "ITEMS-CSHARP-UIORCH",
                        Properties = {
                            new (){
                                // The only parameter, Namespace, defaults to the Namespace
                                // property of an ancestor.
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
