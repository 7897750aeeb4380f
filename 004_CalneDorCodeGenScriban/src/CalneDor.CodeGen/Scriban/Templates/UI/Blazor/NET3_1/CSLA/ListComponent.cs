/*
 * Describes a Blazor list component template for a CSLA read-only root list. It requires a data
 * structure and names the artefact "List" plus the name plus "s.razor". It offers three textbox
 * settings naming the ViewModel, the editable type and the read-only child type. The same two
 * built-in CSLA helpers as EditComponent are attached, and Sequence 102 sits beside
 * EditComponent's 101 in the shared category.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.CSLA
{
    internal class ListComponent : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-LIST_COMPONENT";

        /// <summary>
        /// For Customer, the artefact is "ListCustomers.razor", and because the output template
        /// appends no extension, the file is "ListCustomers.razor" under the inherited
        /// OutputFolder. The template path mirrors this namespace and class name plus ".txt" as
        /// fixed text, so it does not follow the class if the class moves.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() =>
            new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Blazor List Component",
                ArtefactTemplateDescription = "A Blazor Component for Displaying a CSLA ReadonlyRootList",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.CSLA.ListComponent.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "List{{dataStructureName}}s.razor",
                ArtefactSummaryTemplate = "A Blazor component, used for displaying multiple {{dataStructureName}} records",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET3_1-CSLA",
                Sequence = 102,
                Properties =
                {
                    new ArtefactTemplatePropertyDefinition
                    {
                        // With Customer, the defaults are "ManageCustomersViewModel", "Customer"
                        // and "CustomerInfo". The ViewModel default matches EditComponent's, so
                        // both components point at one ViewModel class unless a user changes one.
                        // Each default is derived only from the data structure name.
                        ParameterName = "ViewModelTypeName",
                        ParameterFriendlyName = "ViewModel Type Name",
                        ParameterDescription = "The type name of the ViewModel class used",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "Manage{{dataStructureName}}sViewModel"
                    },
                    new ArtefactTemplatePropertyDefinition
                    {
                        ParameterName = "EditableTypeName",
                        ParameterFriendlyName = "Editable Type Name",
                        ParameterDescription = "The type name of the class used for editing",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "{{dataStructureName}}"
                    },
                    new ArtefactTemplatePropertyDefinition
                    {
                        ParameterName = "ReadOnlyChildTypeName",
                        ParameterFriendlyName = "The type name of the readonly child class exposed by the list",
                        ParameterDescription = "The folder in which to create the artefact",
                        DefaultValueTemplate = "{{dataStructureName}}Info",
                        EditorTypeCode = "TEXTBOX"
                    }
                },
                Helpers =
                {
                    new ArtefactTemplateHelperDefinition{ CodeGenTemplateSourceCode = "BUILTIN", ArtefactTemplateHelperTypeCode = "BI-CSharp-CSLA-CSLAFieldNameConverter" },
                    new ArtefactTemplateHelperDefinition{ CodeGenTemplateSourceCode = "BUILTIN", ArtefactTemplateHelperTypeCode = "BI-CSharp-CSLA-v5_5-CSLASnippetGenerator" }
                }
            };
    }
}
