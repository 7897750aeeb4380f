/*
 * Defines a per-data-structure template for a mutable C# DTO in the "ITEMS-CSHARP" category with
 * Sequence 101. It has the same parameters and naming as the immutable DTO template, so the two
 * differ in what the generated class allows rather than in how it is named or placed.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp
{
    class MutableDTO: IArtefactTemplateDefinitionFactory
    {

        public const string TemplateCode = "BI-SCRIB-CSHARP-DTO";

        /// <summary>
        /// With a data structure called "Invoice", the name template gives "InvoiceDTO" and the
        /// summary ends in "values of a Invoice", because the name is inserted exactly as given.
        /// The resource path ends in "MutableDTO.txt", matching the class name.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
                    => new ArtefactTemplateDefinition
                    {
                        ArtefactTemplateCode = TemplateCode,
                        ArtefactTemplateName = "DTO",
                        ArtefactTemplateDescription = "Data Transfer Object/POCO",
                        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.MutableDTO.txt",
                        RequiresDataStructure = true,
                        PrimaryLanguageCode = "CSHARP",
                        ArtefactTypeCode = "ITEM",
                        ArtefactNameTemplate = "{{dataStructureName}}DTO",
                        ArtefactSummaryTemplate = "A C# POCO/DTO for transfer of values of a {{dataStructureName}}",
                        OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}.cs",
                        OutputEncodingCode = "UTF8BOM",
                        ArtefactTemplateCategoryCode = "ITEMS-CSHARP",
                        Sequence=101,
                        Properties = {
                            new (){
                                // Two parameters are defined. Namespace falls back to an
                                // ancestor's Namespace property, and Scope falls back to "public",
                                // with no friendly name set for Scope.
                                ParameterName="Namespace",
                                ParameterFriendlyName = "Namespace",
                                ParameterDescription = "The namespace for the generated class",
                                DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                                EditorTypeCode="TEXTBOX"
                            },
                            new (){
                                ParameterName="Scope",
                                ParameterDescription = "The scope for the generated class",
                                EditorTypeCode="TEXTBOX",
                                DefaultValueTemplate = "public"
                            }
                        }
                    };
    }
}
