/*
 * Describes the built-in folder template, a FOLDER artefact with an empty name template. Its two
 * properties build on the ancestor: the folder extends the ancestor's Namespace and OutputFolder
 * with its own artefact name. Its output path is then read back from its own OutputFolder property
 * rather than from the ancestor's.
 */
namespace CalneDor.CodeGen.Scriban.Templates.Folders;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class EmptyFolder : IArtefactTemplateDefinitionFactory
{
    public const string TemplateCode = "BI-SCRIB-FOLDER-EMPTY";

    public ArtefactTemplateDefinition GetDefinition()
    {
        // OutputNamingTemplate uses generation:Property, not ancestorProperty, so the path is
        // whatever this folder's OutputFolder resolves to, including any value the user edits in.
        return new ArtefactTemplateDefinition
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "Empty folder",
            ArtefactTemplateDescription = "Empty folder",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Folders.EmptyFolder.txt",
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "FOLDER",
            ArtefactNameTemplate = "",
            ArtefactSummaryTemplate = "A subfolder",
            OutputNamingTemplate = "{{generation:Property:OutputFolder}}",
            OutputEncodingCode = "UTF8BOM",
            ArtefactTemplateCategoryCode = "BUILT_IN_FOLDERS",
            Properties =
            {
                new ArtefactTemplatePropertyDefinition
                {
                    // With ancestor Namespace Acme.App, ancestor OutputFolder C:\Src and a folder
                    // named Models, the two defaults become Acme.App.Models and C:\Src\Models.
                    ParameterName = "Namespace",
                    ParameterFriendlyName = "Namespace",
                    ParameterDescription = "The default namespace for folder items",
                    DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}.{{generation:artefactName}}",
                    EditorTypeCode = "TEXTBOX"
                },
                new ArtefactTemplatePropertyDefinition
                {
                    ParameterName = "OutputFolder",
                    ParameterFriendlyName = "Output Folder",
                    ParameterDescription = "The folder in which to create the solution",
                    DefaultValueTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}",
                    EditorTypeCode = "TEXTBOX"
                },
            }
        };
    }
}
