/*
 * Defines a per-data-structure template for a C# DTO whose values are read-only after
 * initialisation. It matches MutableDTO in its name template, output naming, category and
 * parameters. It differs only in template code, resource path, description, summary and Sequence,
 * which is 102 here against 101.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp
{
    class ImmutableInitOnlyDTO: IArtefactTemplateDefinitionFactory
    {

        public const string TemplateCode = "BI-SCRIB-CSHARP-IMMUTABLE_DTO";

        /// <summary>
        /// RequiresDataStructure is true because the name and summary templates use
        /// dataStructureName. For a structure called "Customer" the artefact name is "CustomerDTO",
        /// the same name MutableDTO produces for that structure. Both templates also use the same
        /// output naming template.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
                    => new ArtefactTemplateDefinition
                    {
                        ArtefactTemplateCode = TemplateCode,
                        ArtefactTemplateName = "Immutable DTO",
                        ArtefactTemplateDescription = "A data transfer object/POCO that is immutable/read-only after initialisation",
                        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.ImmutableInitOnlyDTO.txt",
                        RequiresDataStructure = true,
                        PrimaryLanguageCode = "CSHARP",
                        ArtefactTypeCode = "ITEM",
                        ArtefactNameTemplate = "{{dataStructureName}}DTO",
                        ArtefactSummaryTemplate = "A C# immutable POCO/DTO for transfer of values of a {{dataStructureName}}",
                        OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}.cs",
                        OutputEncodingCode = "UTF8BOM",
                        ArtefactTemplateCategoryCode = "ITEMS-CSHARP",
                        Sequence=102,
                        Properties = {
                            new (){
                                // Namespace defaults to the Namespace property taken from an
                                // ancestor through the placeholder. Scope defaults to the literal
                                // "public" and sets no friendly name, unlike Namespace.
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
