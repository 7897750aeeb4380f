/*
 * Describes the CSLA v6.0 project template for a .NET 6 data access library, named DataAccess by
 * default and filed in the v6.0 project category. Its output path and properties follow the same
 * pattern as the other CSLA project templates.
 */
namespace CalneDor.CodeGen.Scriban.Templates.Projects.CSharp.CSLA.v6_0;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class Net6DataAccessLibrary : IArtefactTemplateDefinitionFactory
{
    /// <summary>
    /// Unlike the v6.0 class library's code, this code has no CSHARP segment and puts the framework
    /// before the library kind.
    /// </summary>
    public const string TemplateCode = "BI-SCRIB-PROJ-CSLA-NET6_DATA_ACCESS_LIB";

    public ArtefactTemplateDefinition GetDefinition()
    {
        // An OutputFolder of C:\Src gives C:\Src\DataAccess.csproj. Because OutputFolder has no
        // default in this definition, the path depends on the value supplied.
        return new ArtefactTemplateDefinition
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "CSLA Data Access Library (.NET 6)",
            ArtefactTemplateDescription = "Class library for CSLA data access repositories (.NET 6)",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Projects.CSharp.CSLA.v6_0.Net6DataAccessLibrary.txt",
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "PROJECT",
            ArtefactNameTemplate = "DataAccess",
            ArtefactSummaryTemplate = "A data access library, containing data access repository implementations",
            OutputNamingTemplate = @"{{generation:Property:OutputFolder}}\{{generation:artefactName}}.csproj",
            OutputEncodingCode = "UTF8",
            ArtefactTemplateCategoryCode = "PROJECTS-CSHARP-CSLA-v6_0",
            Properties =
            {
                new ArtefactTemplatePropertyDefinition
                {
                    // Defaults to the project's own artefact name, so an unrenamed project uses
                    // DataAccess as its namespace.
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
