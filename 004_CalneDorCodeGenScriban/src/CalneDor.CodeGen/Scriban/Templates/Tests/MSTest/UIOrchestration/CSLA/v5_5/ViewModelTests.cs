/*
 * Describes a template for a class of ViewModel tests that requires a data structure and derives
 * its artefact name from it. It exposes two textbox settings: the namespace, and the name of the
 * ViewModel under test. GetDefinition fills the property collection inside the initialiser and
 * returns a new definition on each call.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Tests.MSTest.UIOrchestration.CSLA.v5_5
{
    internal class ViewModelTests : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-TESTS-UIORCHESTRATION-VIEWMODEL_TESTS";

        /// <summary>
        /// With a data structure named Order, the name template wraps the name in "Manage", a
        /// plural "s" and "ViewModelTests", giving "ManageOrdersViewModelTests". The file is
        /// written as that name plus ".cs" under the OutputFolder taken from an ancestor.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() =>
            new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "ViewModel Tests",
                ArtefactTemplateDescription = "ViewModel Tests",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Tests.MSTest.UIOrchestration.CSLA.v5_5.ViewModelTests.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "Manage{{dataStructureName}}sViewModelTests",
                ArtefactSummaryTemplate = "A C# class containing tests for a ViewModel based on {{dataStructureName}}",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-TESTS-MSTEST-UIORCHESTRATION-CSLA-v5_5",
                Properties =
                {
                    new ArtefactTemplatePropertyDefinition
                    {
                        // ViewModelName defaults to the artefact name pattern without "Tests", so
                        // for Order it is "ManageOrdersViewModel". This matches the
                        // ViewModelTypeName default of the Blazor edit and list components.
                        // Namespace instead comes from an ancestor's Namespace value.
                        ParameterName = "Namespace",
                        ParameterFriendlyName = "Namespace",
                        ParameterDescription = "The namespace for the generated class",
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                        EditorTypeCode = "TEXTBOX"
                    },
                    new ArtefactTemplatePropertyDefinition
                    {
                        ParameterName = "ViewModelName",
                        ParameterFriendlyName = "ViewModel Class Name",
                        ParameterDescription = "The name of the ViewModel class being tested",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "Manage{{dataStructureName}}sViewModel"
                    }
                }
            };
    }
}
