/*
 * Describes a FakeNavigator.cs template that needs no data structure and is filed directly under
 * the UI Orchestration category, not under a CSLA version. Its only setting is the namespace. A
 * new definition is built on each call.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Tests.MSTest.UIOrchestration
{
    internal class FakeNavigator : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-TESTS-MSTEST-UIORCHESTRATION-FAKE_NAVIGATOR";

        /// <summary>
        /// The artefact name is fixed text, so the output is always "FakeNavigator.cs" under the
        /// OutputFolder read from an ancestor. Unlike the Blazor fake templates, this definition
        /// sets no Sequence and no DefaultIsEnabled.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() =>
            new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "FakeNavigator.cs",
                ArtefactTemplateDescription = "FakeNavigator.cs, a fake implementation of INavigator for use in tests",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Tests.MSTest.UIOrchestration.FakeNavigator.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "FakeNavigator",
                ArtefactSummaryTemplate = "A C# class, used when a navigator is required for testing",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-TESTS-MSTEST-UIORCHESTRATION",
                Properties =
                {
                    new ArtefactTemplatePropertyDefinition
                    {
                        // Defaults to an ancestor's Namespace value through the ancestorProperty
                        // placeholder, and can be edited in a textbox.
                        ParameterName = "Namespace",
                        ParameterDescription = "The namespace of the class",
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                        EditorTypeCode = "TEXTBOX"
                    }
                }
            };
    }
}
