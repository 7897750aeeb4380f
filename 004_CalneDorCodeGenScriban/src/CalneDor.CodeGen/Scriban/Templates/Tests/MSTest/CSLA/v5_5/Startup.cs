/*
 * Describes a Startup.cs template that needs no data structure. Its artefact name is fixed, its
 * output goes to the inherited OutputFolder with a ".cs" extension, and its only setting is the
 * namespace. GetDefinition builds a new definition, including the property collection, on each
 * call.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Tests.MSTest.CSLA.v5_5
{
    internal class Startup : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-TESTS-MSTEST-CSLA-v5_5-STARTUP";

        /// <summary>
        /// With RequiresDataStructure false, neither the name template nor the summary template
        /// uses a {{dataStructureName}} placeholder. The artefact is therefore always named
        /// "Startup", and the file is always written as "Startup.cs" under the OutputFolder taken
        /// from an ancestor.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() =>
            new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Startup.cs",
                ArtefactTemplateDescription = "Startup.cs, for test initialisation when using CSLA",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Tests.MSTest.CSLA.v5_5.Startup.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "Startup",
                ArtefactSummaryTemplate = "A C# class, used for initialisation of an MSTest project for testing CSLA libraries",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-TESTS-MSTEST-CSLA-v5_5",
                Properties =
                {
                    new ArtefactTemplatePropertyDefinition
                    {
                        // The namespace defaults to the Namespace value of an ancestor, read
                        // through the generation:ancestorProperty placeholder, and the user can
                        // overwrite it in a textbox.
                        ParameterName = "Namespace",
                        ParameterDescription = "The namespace of the class",
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                        EditorTypeCode = "TEXTBOX"
                    }
                }
            };
    }
}
