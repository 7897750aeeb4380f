/*
 * Describes the CSLA v6.0 project template that produces a .NET 6 class library named Objects by
 * default. It matches the v5.5 .NET Standard class library definition in output naming, encoding
 * and properties. It differs from that template in its code, name, description, summary, embedded
 * path and category.
 */
namespace CalneDor.CodeGen.Scriban.Templates.Projects.CSharp.CSLA.v6_0;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class Net6ClassLibrary : IArtefactTemplateDefinitionFactory
{
    public const string TemplateCode = "BI-SCRIB-PROJ-CSHARP-CSLA-v6_0-NET6_CLASS_LIBRARY";

    public ArtefactTemplateDefinition GetDefinition()
    {
        // The .csproj path comes from this project's OutputFolder, which has no default here. An
        // OutputFolder of C:\Src with the default name gives C:\Src\Objects.csproj, written as
        // UTF8.
        return new ArtefactTemplateDefinition
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "CSLA Class Library (.NET 6)",
            ArtefactTemplateDescription = "Class library for CSLA objects (.NET 6)",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Projects.CSharp.CSLA.v6_0.Net6ClassLibrary.txt",
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "PROJECT",
            ArtefactNameTemplate = "Objects",
            ArtefactSummaryTemplate = "A .NET 6 class library for CSLA objects",
            OutputNamingTemplate = @"{{generation:Property:OutputFolder}}\{{generation:artefactName}}.csproj",
            OutputEncodingCode = "UTF8",
            ArtefactTemplateCategoryCode = "PROJECTS-CSHARP-CSLA-v6_0",
            Properties =
            {
                new ArtefactTemplatePropertyDefinition
                {
                    // Defaults to the artefact name, which item templates can then read as an
                    // ancestor Namespace. Renaming the project to Domain changes this default to
                    // Domain.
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
