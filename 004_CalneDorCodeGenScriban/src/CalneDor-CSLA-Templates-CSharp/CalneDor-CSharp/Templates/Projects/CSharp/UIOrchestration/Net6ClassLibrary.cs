/*
 * Defines a .NET 6 C# class library template for the UI control layer, filed under the UI
 * Orchestration category. It shares its class name with the plain .NET 6 library template and is
 * kept apart by namespace and template code. GetDefinition returns a new definition with the text
 * resource path, the .csproj output path and the Namespace and OutputFolder properties.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.CSharp.UIOrchestration
{
  internal class Net6ClassLibrary: IArtefactTemplateDefinitionFactory
  {
    /// <summary>
    /// Differs from the plain .NET 6 library's code, so both templates can be defined side by side.
    /// </summary>
    public const string TemplateCode = "BI-SCRIB-PROJ-CSHARP-UIORCH-NET6_CLASS_LIBRARY";

    public ArtefactTemplateDefinition GetDefinition()
    {
      // Unqualified Category resolves to the class in this UIOrchestration namespace, because name
      // lookup checks the innermost enclosing namespace first. The template therefore lands in
      // PROJECTS_CSHARP_UIORCH rather than PROJECTS_CSHARP.
      return new ArtefactTemplateDefinition
      {
        ArtefactTemplateCode = TemplateCode,
        ArtefactTemplateName = "Class Library (.NET 6)",
        ArtefactTemplateDescription = "C# class library (.NET 6) for the UI Control layer",
        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Projects.CSharp.UIOrchestration.Net6ClassLibrary.txt",
        PrimaryLanguageCode = "CSHARP",
        ArtefactTypeCode = "PROJECT",
        ArtefactNameTemplate = "Library",
        ArtefactSummaryTemplate = "A .NET Standard C# class library with references appropriate to the UI control layer",
        OutputNamingTemplate = @"{{generation:Property:OutputFolder}}\{{generation:artefactName}}.csproj",
        OutputEncodingCode = "UTF8",
        ArtefactTemplateCategoryCode = Category.CategoryCode,
        Properties =
        {
          new ArtefactTemplatePropertyDefinition
          {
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
