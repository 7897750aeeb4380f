/*
 * Defines a template for a C# dependency-injection registration class for the UI orchestration
 * layer, in the "ITEMS-CSHARP-UIORCH" category. The template needs no data structure. Its single
 * parameter is the root namespace for other classes in the same assembly.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.UIOrchestration
{
    class ServiceCollectionExtensions: IArtefactTemplateDefinitionFactory
    {

        public const string TemplateCode = "BI-SCRIB-CSHARP-UIORCH-DI_REGISTRATIONS";

        /// <summary>
        /// The artefact name "ServiceCollectionExtensions" is the same one the empty DI
        /// registration template uses, so both produce ServiceCollectionExtensions.cs under their
        /// ancestor's OutputFolder. Neither this template nor its category sets DefaultIsEnabled.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
                    => new ArtefactTemplateDefinition
                    {
                        ArtefactTemplateCode = TemplateCode,
                        ArtefactTemplateName = "UI Orchestration DI Registrations",
                        ArtefactTemplateDescription = "DI registration class for registering UI Orchestration",
                        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.UIOrchestration.ServiceCollectionExtensions.txt",
                        PrimaryLanguageCode = "CSHARP",
                        ArtefactTypeCode = "ITEM",
                        ArtefactNameTemplate = "ServiceCollectionExtensions",
                        ArtefactSummaryTemplate = "A C# class for DI service registrations of services in the UI orchestration layer",
                        OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}.cs",
                        OutputEncodingCode = "UTF8BOM",
                        ArtefactTemplateCategoryCode = "ITEMS-CSHARP-UIORCH",
                        Properties = {
                            new (){
                                // The parameter is named RootNamespace rather than Namespace, but
                                // like the Namespace parameters elsewhere it defaults to the
                                // ancestor's Namespace property.
                                ParameterName="RootNamespace",
                                ParameterFriendlyName = "Root Namespace",
                                ParameterDescription = "The namespace for other classes in the root of the same assembly",
                                DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                                EditorTypeCode="TEXTBOX"
                            }
                        }
                    };
    }
}
