/*
 * Supplies the definition of a Blazor WASM project template for .NET Core 3.1 with CSLA, under the
 * CSLA Blazor category. GetDefinition creates a new definition per call. It has the default
 * artefact name WASM, a .csproj output path built from OutputFolder and that name, and the usual
 * Namespace and OutputFolder properties. The WASM host template in the same namespace is a
 * separate definition.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.UI.Blazor.NET3_1.CSLA
{
  internal class BlazorWASM: IArtefactTemplateDefinitionFactory
  {
    /// <summary>
    /// Ends in BLAZOR_WASM, while the host template's code ends in BLAZOR_WASM_HOST.
    /// </summary>
    public const string TemplateCode = "BI-SCRIB-PROJ-BLAZOR-NET3_1-CSLA-BLAZOR_WASM";

    public ArtefactTemplateDefinition GetDefinition()
    {
      // With the default name WASM and an OutputFolder of C:\Out, the output path would be
      // C:\Out\WASM.csproj, and the Namespace default would be WASM.
      return new ArtefactTemplateDefinition
      {
        ArtefactTemplateCode = TemplateCode,
        ArtefactTemplateName = "Blazor WASM (.NET Core 3.1)",
        ArtefactTemplateDescription = "Blazor WASM (.NET Core 3.1)",
        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Projects.UI.Blazor.NET3_1.CSLA.BlazorWASM.txt",
        PrimaryLanguageCode = "CSHARP",
        ArtefactTypeCode = "PROJECT",
        ArtefactNameTemplate = "WASM",
        ArtefactSummaryTemplate = "A Blazor WASM UI using .NET Core 3.1 and CSLA",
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
