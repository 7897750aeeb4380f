/*
 * Supplies the empty .NET Standard 2.1 C# class library template definition, filed under the C#
 * projects category. GetDefinition returns a new object per call. That object holds the template
 * code, the embedded template path, the UTF8 output encoding, a .csproj path built from
 * OutputFolder and the artefact name, and the Namespace and OutputFolder properties.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.CSharp
{
  internal class NetStandard21ClassLibrary: IArtefactTemplateDefinitionFactory
  {
    /// <summary>
    /// The suffix NETSTD21 separates this code from the .NET Standard 2.0 template's NETSTD2.
    /// </summary>
    public const string TemplateCode = "BI-SCRIB-PROJ-CSHARP-CLASS_LIBRARY_NETSTD21";

    public ArtefactTemplateDefinition GetDefinition()
    {
      // ArtefactTemplateName and ArtefactTemplateDescription state the version as 2.1. These
      // fields are what distinguish this definition from the .NET Standard 2.0 one, because
      // ArtefactSummaryTemplate is the same for both.
      return new ArtefactTemplateDefinition
      {
        ArtefactTemplateCode = TemplateCode,
        ArtefactTemplateName = "Class Library (.NET Standard 2.1)",
        ArtefactTemplateDescription = "Empty C# class library (.NET Standard 2.1)",
        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Projects.CSharp.NetStandard21ClassLibrary.txt",
        PrimaryLanguageCode = "CSHARP",
        ArtefactTypeCode = "PROJECT",
        ArtefactNameTemplate = "Library",
        ArtefactSummaryTemplate = "A .NET Standard C# class library",
        OutputNamingTemplate = @"{{generation:Property:OutputFolder}}\{{generation:artefactName}}.csproj",
        OutputEncodingCode = "UTF8",
        ArtefactTemplateCategoryCode = Category.CategoryCode,
        Properties =
        {
          new ArtefactTemplatePropertyDefinition
          {
            // Both properties use the TEXTBOX editor. Only Namespace gets a default, which is
            // rendered from the artefact name.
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
          }
        }
      };
    }
  }
}
