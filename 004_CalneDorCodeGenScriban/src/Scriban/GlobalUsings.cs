/*
 * Defines a template that emits a C# global usings file named "GlobalUsings", taking up to ten
 * namespaces to import as separate text-box parameters. The template sits directly in the
 * "ITEMS-CSHARP" category and does not set RequiresDataStructure. None of its name or summary
 * templates refer to dataStructureName, so the artefact name stays the same whatever data is
 * chosen. GetDefinition builds the whole definition, parameter list included, in one object
 * initializer, so each call returns an independent object.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp
{
    /// <summary>
    /// Like every template class in this namespace tree, this class implements the
    /// template-definition factory interface. The Category classes implement the category factory
    /// interface instead.
    /// </summary>
    class GlobalUsings: IArtefactTemplateDefinitionFactory
    {

        public const string TemplateCode = "BI-SCRIB-CSHARP-NET6-GLOBAL_USINGS";

        /// <summary>
        /// Sequence is 4, the same number the DI category uses, though the two belong to different
        /// kinds of definition. Properties = { ... } is a collection initializer: it calls Add on
        /// the collection the new definition already holds rather than assigning a new one, so that
        /// collection must exist once the object is constructed. Each target-typed new() builds one
        /// element of the collection's element type.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
                    => new ArtefactTemplateDefinition{
                        ArtefactTemplateCode = TemplateCode,
                        ArtefactTemplateName = "Global Usings",
                        ArtefactTemplateDescription = "A global usings file, used to globally import commonly used namespaces",
                        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.GlobalUsings.txt",
                        PrimaryLanguageCode = "CSHARP",
                        ArtefactTypeCode = "ITEM",
                        ArtefactNameTemplate = "GlobalUsings",
                        ArtefactSummaryTemplate = "A C# file used to import commonly used namespaces across the containing assembly",
                        OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}.cs",
                        OutputEncodingCode = "UTF8BOM",
                        ArtefactTemplateCategoryCode = "ITEMS-CSHARP",
            Sequence = 4,
                        Properties = {
                            new (){
                                // The ten parameters Namespace1 to Namespace10 differ only in
                                // name, friendly name and ordinal in the description, and appear
                                // in numeric order. Each has an empty DefaultValueTemplate, so a
                                // namespace the user leaves unfilled stays empty. This differs
                                // from the Namespace parameters of other templates, which default
                                // from an ancestor property.
                                ParameterName="Namespace1",
                                ParameterFriendlyName = "Namespace 1",
                                ParameterDescription = "The first namespace to be imported",
                                DefaultValueTemplate = "",
                                EditorTypeCode="TEXTBOX"
                            },
                            new (){
                                ParameterName="Namespace2",
                                ParameterFriendlyName = "Namespace 2",
                                ParameterDescription = "The second namespace to be imported",
                                EditorTypeCode="TEXTBOX",
                                DefaultValueTemplate = ""
                            },
                            new (){
                                ParameterName="Namespace3",
                                ParameterFriendlyName = "Namespace 3",
                                ParameterDescription = "The third namespace to be imported",
                                EditorTypeCode="TEXTBOX",
                                DefaultValueTemplate = ""
                            },
                            new (){
                                ParameterName="Namespace4",
                                ParameterFriendlyName = "Namespace 4",
                                ParameterDescription = "The fourth namespace to be imported",
                                EditorTypeCode="TEXTBOX",
                                DefaultValueTemplate = ""
                            },
                            new (){
                                ParameterName="Namespace5",
                                ParameterFriendlyName = "Namespace 5",
                                ParameterDescription = "The fifth namespace to be imported",
                                EditorTypeCode="TEXTBOX",
                                DefaultValueTemplate = ""
                            },
                            new (){
                                ParameterName="Namespace6",
                                ParameterFriendlyName = "Namespace 6",
                                ParameterDescription = "The sixth namespace to be imported",
                                EditorTypeCode="TEXTBOX",
                                DefaultValueTemplate = ""
                            },
                            new (){
                                ParameterName="Namespace7",
                                ParameterFriendlyName = "Namespace 7",
                                ParameterDescription = "The seventh namespace to be imported",
                                EditorTypeCode="TEXTBOX",
                                DefaultValueTemplate = ""
                            },
                            new (){
                                ParameterName="Namespace8",
                                ParameterFriendlyName = "Namespace 8",
                                ParameterDescription = "The eighth namespace to be imported",
                                EditorTypeCode="TEXTBOX",
                                DefaultValueTemplate = ""
                            },
                            new (){
                                ParameterName="Namespace9",
                                ParameterFriendlyName = "Namespace 9",
                                ParameterDescription = "The ninth namespace to be imported",
                                EditorTypeCode="TEXTBOX",
                                DefaultValueTemplate = ""
                            },
                            new (){
                                ParameterName="Namespace10",
                                ParameterFriendlyName = "Namespace 10",
                                ParameterDescription = "The tenth namespace to be imported",
                                EditorTypeCode="TEXTBOX",
                                DefaultValueTemplate = ""
                            }
                        }
                    };
    }
}
