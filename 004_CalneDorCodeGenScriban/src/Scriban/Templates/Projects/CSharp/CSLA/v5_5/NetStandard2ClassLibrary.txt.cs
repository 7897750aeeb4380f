/*
 * Describes a CSLA v5.5 project template that produces a .NET Standard 2.0 class library, and each
 * call returns a new definition. The project is named Objects by default. Its .csproj path is
 * built from the project's own OutputFolder property, and its Namespace property defaults to the
 * project name.
 */
namespace CalneDor.CodeGen.Scriban.Templates.Projects.CSharp.CSLA.v5_5;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class NetStandard2ClassLibrary : IArtefactTemplateDefinitionFactory
{
    public const string TemplateCode = "BI-SCRIB-PROJ-CSHARP-CSLA-v5_5-CLASS_LIBRARY_NETSTD2";

    public ArtefactTemplateDefinition GetDefinition()
    {
        // The output template reads this project's OutputFolder, which has no default value here,
        // so the path rests on what is entered. For example, C:\Src gives C:\Src\Objects.csproj.
        return new ArtefactTemplateDefinition
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "CSLA Class Library (.NET Standard 2.0)",
            ArtefactTemplateDescription = "Class library for CSLA objects (.NET Standard 2.0)",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Projects.CSharp.CSLA.v5_5.NetStandard2ClassLibrary.txt",
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "PROJECT",
            ArtefactNameTemplate = "Objects",
            ArtefactSummaryTemplate = "A .NET Standard class library for CSLA objects",
            OutputNamingTemplate = @"{{generation:Property:OutputFolder}}\{{generation:artefactName}}.csproj",
            OutputEncodingCode = "UTF8",
            ArtefactTemplateCategoryCode = "PROJECTS-CSHARP-CSLA-v5_5",
            Properties =
            {
                new ArtefactTemplatePropertyDefinition
                {
                    // Defaults to the artefact name, so an unrenamed project gets the namespace
                    // Objects. Item templates such as EmptyClass read an ancestor's Namespace.
                    ParameterName = "Namespace",
                    ParameterFriendlyName = "Namespace",
                    ParameterDescription = "The default namespace for project items",
                    DefaultValueTemplate = "{{generation:artefactName}}",
                    EditorTypeCode = "TEXTBOX"
                },
                new ArtefactTemplatePropertyDefinition
                {
                    ParameterName = "OutputFolder",
                    ParameterFriendlyName = "Output Folder",
                    ParameterDescription = "The folder in which to create the project",
                    EditorTypeCode = "TEXTBOX"
                },
            }
        };
    }
}
