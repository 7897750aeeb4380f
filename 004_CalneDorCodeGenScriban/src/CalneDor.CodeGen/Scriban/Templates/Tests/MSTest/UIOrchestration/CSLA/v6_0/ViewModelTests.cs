/*
 * Describes the v6.0 ViewModel test template, which requires a data structure and offers six
 * textbox settings. Each default is built from the data structure name or from an ancestor's
 * Namespace. It keeps the v5.5 template's artefact and output naming and its first two settings.
 * It adds four type names: the editable factory, the read-only list factory, the repository
 * interface and its fake.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Tests.MSTest.UIOrchestration.CSLA.v6_0
{
    /// <summary>
    /// GetDefinition builds a new object graph per call, so a caller that changes the returned
    /// Properties collection does not affect later calls.
    /// </summary>
    internal class ViewModelTests : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Unlike the v5.5 template's code, this code includes the CSLA version, ending in
        /// "CSLA-v6_0-VIEWMODEL_TESTS".
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-TESTS-UIORCHESTRATION-CSLA-v6_0-VIEWMODEL_TESTS";

        /// <summary>
        /// For a data structure named Order, the artefact is "ManageOrdersViewModelTests" and is
        /// written as "ManageOrdersViewModelTests.cs" under the inherited OutputFolder. The
        /// template text is found by a path that mirrors this namespace and class name plus ".txt".
        /// That path is fixed text, so it must be edited if the class moves.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() =>
            new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "ViewModel Tests",
                ArtefactTemplateDescription = "ViewModel Tests",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Tests.MSTest.UIOrchestration.CSLA.v6_0.ViewModelTests.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "Manage{{dataStructureName}}sViewModelTests",
                ArtefactSummaryTemplate = "A C# class containing tests for a ViewModel based on {{dataStructureName}}",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-TESTS-MSTEST-UIORCHESTRATION-CSLA-v6_0",
                Properties =
                {
                    new ArtefactTemplatePropertyDefinition
                    {
                        // With Order, the defaults are "ManageOrdersViewModel", "Order.Factory",
                        // "OrderList.Factory", "IOrderRepository" and "Fakes.FakeOrderRepository".
                        // Namespace is the only setting taken from an ancestor rather than from
                        // the data structure name. The user can overwrite any of them in its
                        // textbox.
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
                    },
                    new ArtefactTemplatePropertyDefinition
                    {
                        ParameterName = "EditableFactoryTypeName",
                        ParameterFriendlyName = "Editable Factory Type Name",
                        ParameterDescription = "The type name of the class used for accessing the editable object",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "{{dataStructureName}}.Factory"
                    },
                    new ArtefactTemplatePropertyDefinition
                    {
                        ParameterName = "ReadOnlyListFactoryTypeName",
                        ParameterFriendlyName = "Readonly List Factory Type Name",
                        ParameterDescription = "The type name of the class used for accessing the list object",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "{{dataStructureName}}List.Factory"
                    },
                    new ArtefactTemplatePropertyDefinition
                    {
                        ParameterName = "RepositoryInterfaceName",
                        ParameterFriendlyName = "Repository Interface Name",
                        ParameterDescription = "The name of the interface used to define the contract for interaction with the data store",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "I{{dataStructureName}}Repository"
                    },
                    new ArtefactTemplatePropertyDefinition
                    {
                        ParameterName = "FakeRepositoryTypeName",
                        ParameterFriendlyName = "Fake Repository Type Name",
                        ParameterDescription = "The type name of the class used to fake access to the data store",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "Fakes.Fake{{dataStructureName}}Repository"
                    }
                }
            };
    }
}
