/*
 * Describes a FakeAuthenticationStateProvider template that is off by default (DefaultIsEnabled
 * false) and needs no data structure. It is filed in the Blazor CSLA category with Sequence 2, and
 * its only setting is the namespace.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.CSLA
{
    internal class FakeAuthenticationStateProvider : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-BLAZOR-NET3_1-CSLA-FAKE_AUTH_STATE_PROVIDER";

        /// <summary>
        /// The artefact name contains no placeholder, so every generation writes to the same file
        /// name under the OutputFolder taken from an ancestor. Its Sequence of 2 follows the fake
        /// application context manager's 1 in the same category.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() =>
            new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Fake AuthenticationStateProvider",
                ArtefactTemplateDescription = "A Class for Faking/Testing Authorisation Rules in Blazor",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.UI.Blazor.NET3_1.CSLA.FakeAuthenticationStateProvider.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "FakeAuthenticationStateProvider.cs",
                ArtefactSummaryTemplate = "A class for faking/testing authorisation rules in Blazor",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-UI-BLAZOR-NET3_1-CSLA",
                DefaultIsEnabled = false,
                Sequence = 2,
                Properties =
                {
                    new ArtefactTemplatePropertyDefinition
                    {
                        // Defaults to an ancestor's Namespace value through the ancestorProperty
                        // placeholder, and the user can change it in a textbox.
                        ParameterName = "Namespace",
                        ParameterDescription = "The namespace of the class",
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                        EditorTypeCode = "TEXTBOX"
                    }
                }
            };
    }
}
