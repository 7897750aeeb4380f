/*
 * Describes a Blazor edit component template for a CSLA object. It requires a data structure,
 * names the artefact with a ".razor" extension, takes one ViewModel type setting and loads two
 * built-in C# CSLA helpers. It sits in the "ITEMS-UI-BLAZOR-NET3_1-CSLA" category with Sequence
 * 101, beside ListComponent at 102.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.CSLA
{
    internal class EditComponent : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-EDIT_COMPONENT";

        /// <summary>
        /// The extension is part of the artefact name, not of OutputNamingTemplate. For Customer,
        /// the name is "EditCustomer.razor" and the output path is the inherited OutputFolder plus
        /// "\EditCustomer.razor", with nothing appended.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() =>
            new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Blazor Edit Component",
                ArtefactTemplateDescription = "A Blazor Edit Component for Editing a CSLA Object",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.CSLA.EditComponent.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "Edit{{dataStructureName}}.razor",
                ArtefactSummaryTemplate = "A Blazor component for editing a CSLA class of the editable root stereotype, used for editing a {{dataStructureName}} object",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET3_1-CSLA",
                Sequence = 101,
                Properties =
                {
                    new ArtefactTemplatePropertyDefinition
                    {
                        // Defaults to "Manage{{dataStructureName}}sViewModel", matching the
                        // ViewModelName default of the ViewModel test templates, so with defaults
                        // both refer to one class name. The two helpers that follow are the same
                        // "BUILTIN" pair that ListComponent attaches.
                        ParameterName = "ViewModelTypeName",
                        ParameterFriendlyName = "ViewModel Type Name",
                        ParameterDescription = "The type name of the ViewModel class used",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "Manage{{dataStructureName}}sViewModel"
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
