/*
 * Supplies the definition of an ASP.NET Core host project template for a Blazor WASM project on
 * .NET Core 3.1 with CSLA, filed under the CSLA Blazor category. Each GetDefinition call returns a
 * new definition. It has the default artefact name Host, a .csproj output path, and the Namespace
 * and OutputFolder properties.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.UI.Blazor.NET3_1.CSLA
{
  internal class BlazorWASMHost: IArtefactTemplateDefinitionFactory
  {
    /// <summary>
    /// Shares the BLAZOR_WASM stem with the WASM template's code and adds _HOST.
    /// </summary>
    public const string TemplateCode = "BI-SCRIB-PROJ-BLAZOR-NET3_1-CSLA-BLAZOR_WASM_HOST";

    public ArtefactTemplateDefinition GetDefinition()
    {
      // The default artefact name Host differs from the WASM template's WASM. If both keep their
      // defaults and share an output folder, they still write different .csproj file names.
      return new ArtefactTemplateDefinition
      {
        ArtefactTemplateCode = TemplateCode,
        ArtefactTemplateName = "Blazor WASM Host/Server (.NET Core 3.1)",
        ArtefactTemplateDescription = "ASP.NET Core Host for a Blazor WASM Project (.NET Core 3.1)",
        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Projects.UI.Blazor.NET3_1.CSLA.BlazorWASMHost.txt",
        PrimaryLanguageCode = "CSHARP",
        ArtefactTypeCode = "PROJECT",
        ArtefactNameTemplate = "Host",
        ArtefactSummaryTemplate = "A Blazor WASM hosting website using .NET Core 3.1 and CSLA",
        OutputNamingTemplate = @"{{generation:Property:OutputFolder}}\{{generation:artefactName}}.csproj",
        OutputEncodingCode = "UTF8",
        ArtefactTemplateCategoryCode = Category.CategoryCode,
        Properties =
        {
          new ArtefactTemplatePropertyDefinition
          {
            // Namespace defaults to the artefact name. OutputFolder has no default and appears in
            // the output path through the Property:OutputFolder placeholder.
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
