/*
 * Describes a .NET Standard 2.0 class library project template for the UI control layer, named
 * Library by default and filed under the PROJECTS_CSHARP_UIORCH category code. Like the CSLA
 * project templates, it builds its .csproj path from its own OutputFolder property. Its Namespace
 * defaults to the project name.
 */
namespace CalneDor.CodeGen.Scriban.Templates.Projects.CSharp.UIOrchestration;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class NetStandard2ClassLibrary : IArtefactTemplateDefinitionFactory
{
    /// <summary>
    /// This class shares the name NetStandard2ClassLibrary with the CSLA v5.5 template, so only the
    /// namespace tells the two classes apart. This template code keeps the two definitions
    /// distinct.
    /// </summary>
    public const string TemplateCode = "BI-SCRIB-PROJ-CSHARP-UIORCH-CLASS_LIBRARY_NETSTD2";

    public ArtefactTemplateDefinition GetDefinition()
    {
        // With an OutputFolder of C:\Src, the project file is C:\Src\Library.csproj. No default is
        // given for OutputFolder here.
        return new ArtefactTemplateDefinition
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "Class Library (.NET Standard 2.0)",
            ArtefactTemplateDescription = "C# class library (.NET Standard 2.0) for the UI Control layer",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Projects.CSharp.UIOrchestration.NetStandard2ClassLibrary.txt",
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "PROJECT",
            ArtefactNameTemplate = "Library",
            ArtefactSummaryTemplate = "A .NET Standard C# class library with references appropriate to the UI control layer",
            OutputNamingTemplate = @"{{generation:Property:OutputFolder}}\{{generation:artefactName}}.csproj",
            OutputEncodingCode = "UTF8",
            ArtefactTemplateCategoryCode = "PROJECTS_CSHARP_UIORCH",
            Properties =
            {
                new ArtefactTemplatePropertyDefinition
                {
                    // Renaming the project to UiControl makes this default UiControl.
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
