/*
 * Describes a FakeApplicationContextManager template that is off by default (DefaultIsEnabled
 * false), needs no data structure and has the namespace as its single setting. It shares the
 * Blazor CSLA category with the edit and list components.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.CSLA
{
    internal class FakeApplicationContextManager : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-FAKE_APP_CONTEXT_MGR";

        /// <summary>
        /// The artefact name is fixed text, so every generation writes to the same file name under
        /// the OutputFolder taken from an ancestor. Sequence is 1 here, against 2 for the fake
        /// authentication state provider and 101 and 102 for the components.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() =>
            new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Fake ApplicationContextManager",
                ArtefactTemplateDescription = "A Class for Faking/Testing Csla Authorisation Rules in Blazor",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.CSLA.FakeApplicationContextManager.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "FakeApplicationContextManager.cs",
                ArtefactSummaryTemplate = "A class for faking/testing Csla authorisation rules in Blazor",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET3_1-CSLA",
                DefaultIsEnabled = false,
                Sequence = 1,
                Properties =
                {
                    new ArtefactTemplatePropertyDefinition
                    {
                        // Defaults to an ancestor's Namespace value through the ancestorProperty
                        // placeholder, and can be overwritten in a textbox.
                        ParameterName = "Namespace",
                        ParameterDescription = "The namespace of the class",
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                        EditorTypeCode = "TEXTBOX"
                    }
                }
            };
    }
}
