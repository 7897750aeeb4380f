/*
 * Registers a Blazor template for managing edits of one data structure, so it requires a data
 * structure and builds its names from it. It adds two editable text properties. Unlike the other
 * item templates here, it writes its output as UTF8BOM.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor
{
    internal class ManagerComponent : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-BLAZOR-MANAGER_COMPONENT";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // With a data structure named Customer, the name template gives ManageCustomers.razor
            // and the summary speaks of Customer records. Properties = { ... } has no new, so the
            // two entries are added to the collection the definition already holds.
            return new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Blazor Manager Component",
                ArtefactTemplateDescription = "A Blazor Manager Component, for Managing Edits",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.ManagerComponent.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "Manage{{dataStructureName}}s.razor",
                ArtefactSummaryTemplate = "A Blazor component, used for managing the editing of {{dataStructureName}} records",
                OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = Category.CategoryCode,
                Properties = {
                    new ArtefactTemplatePropertyDefinition
                    {
                        // The default mirrors the name template, so Customer yields
                        // ManageCustomersViewModel. The second property sets no friendly name and
                        // defaults to Managers.
                        ParameterName = "ViewModelTypeName",
                        ParameterFriendlyName = "ViewModel Type Name",
                        ParameterDescription = "The type name of the ViewModel class used",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "Manage{{ dataStructureName }}sViewModel"
                    },
                    new ArtefactTemplatePropertyDefinition
                    {
                        ParameterName = "Authorisation",
                        ParameterDescription = "The comma-separated list of roles authorised to see this component",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "Managers"
                    }
                }
            };
        }
    }
}
