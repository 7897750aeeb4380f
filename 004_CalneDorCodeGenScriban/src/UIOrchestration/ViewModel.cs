/*
 * Defines a per-data-structure template for a Blazor view model that orchestrates edits, placed
 * directly in the UI orchestration category. It has the same four parameters as the CSLA view
 * models but lists no helpers. Its name, summary and output naming templates match theirs, so all
 * three produce the same file name for a given structure.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.UIOrchestration
{
    class ViewModel: IArtefactTemplateDefinitionFactory
    {

        public const string TemplateCode = "BI-SCRIB-CSHARP-UIORCH-BLAZOR-VIEW_MODEL";

        /// <summary>
        /// The resource path has no CSLA or version segment. For "Customer" the artefact is
        /// "ManageCustomersViewModel", the same name each CSLA view-model template gives.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
                    => new ArtefactTemplateDefinition
                    {
                        ArtefactTemplateCode = TemplateCode,
                        ArtefactTemplateName = "Blazor ViewModel",
                        ArtefactTemplateDescription = "A Blazor ViewModel, for Orchestrating Edits",
                        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.UIOrchestration.ViewModel.txt",
                        RequiresDataStructure = true,
                        PrimaryLanguageCode = "CSHARP",
                        ArtefactTypeCode = "ITEM",
                        ArtefactNameTemplate = "Manage{{dataStructureName}}sViewModel",
                        ArtefactSummaryTemplate = "A ViewModel class, used for orchestrating the editing of {{dataStructureName}} records",
                        OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}.cs",
                        OutputEncodingCode = "UTF8BOM",
                        ArtefactTemplateCategoryCode = "ITEMS-CSHARP-UIORCH",
                        Properties = {
                            new (){
                                // Namespace defaults from an ancestor and Scope to "public", which
                                // has no friendly name set. EditableTypeName and
                                // ReadOnlyListTypeName default to the structure name and the name
                                // plus "List", so "Customer" yields "Customer" and "CustomerList".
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
                            },
                            new (){
                                ParameterName="EditableTypeName",
                                ParameterFriendlyName = "Editable Type Name",
                                ParameterDescription = "The type name of the class used for editing",
                                EditorTypeCode="TEXTBOX",
                                DefaultValueTemplate = "{{dataStructureName}}"
                            },
                            new (){
                                ParameterName="ReadOnlyListTypeName",
                                ParameterFriendlyName = "Readonly List Type Name",
                                ParameterDescription = "The type name of the class used for listing items to edit",
                                EditorTypeCode="TEXTBOX",
                                DefaultValueTemplate = "{{dataStructureName}}List"
                            }
                        }
                    };
    }
}
