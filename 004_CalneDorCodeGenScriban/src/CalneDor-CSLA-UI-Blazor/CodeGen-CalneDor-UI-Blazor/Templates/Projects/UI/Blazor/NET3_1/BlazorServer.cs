/*
 * Supplies the definition of a Blazor Server project template for .NET Core 3.1, filed under the
 * .NET Core 3.1 Blazor category. A CSLA class with the same name lives in the nested CSLA
 * namespace and is kept apart by namespace and template code. GetDefinition returns a new
 * definition with the Blazor default artefact name, a .csproj output path, and the Namespace and
 * OutputFolder properties.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.UI.Blazor.NET3_1
{
  internal class BlazorServer: IArtefactTemplateDefinitionFactory
  {
    /// <summary>
    /// Differs from the CSLA Blazor Server template's code, which adds a CSLA segment.
    /// </summary>
    public const string TemplateCode = "BI-SCRIB-PROJ-BLAZOR-SERVER_NETCORE31";

    public ArtefactTemplateDefinition GetDefinition()
    {
      // Category resolves to the NET3_1 namespace's class, so this template is filed under
      // PROJECTS_BLAZOR_NETCORE3_1 and not the CSLA subcategory.
      return new ArtefactTemplateDefinition
      {
        ArtefactTemplateCode = TemplateCode,
        ArtefactTemplateName = "Blazor Server (.NET Core 3.1)",
        ArtefactTemplateDescription = "Blazor Server (.NET Core 3.1)",
        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Projects.UI.Blazor.NET3_1.BlazorServer.txt",
        PrimaryLanguageCode = "CSHARP",
        ArtefactTypeCode = "PROJECT",
        ArtefactNameTemplate = "Blazor",
        ArtefactSummaryTemplate = "A Blazor Server website using .NET Core 3.1",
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
