/*
 * Supplies the definition of a .NET 6 MSTest project template for CSLA solutions, placed in the
 * Tests, MSTest, CSLA category through Category.CategoryCode. GetDefinition builds a new
 * definition per call. It sets UnitTests as the default artefact name, a .csproj output path built
 * from OutputFolder and that name, and the Namespace and OutputFolder properties.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.Tests.MSTest.CSLA
{
  internal class Net6TestProject : IArtefactTemplateDefinitionFactory
  {
    /// <summary>
    /// Ends in NET6, matching the NETCORE31 code of the .NET Core 3.1 test template in the same
    /// namespace.
    /// </summary>
    public const string TemplateCode = "BI-SCRIB-PROJ-TESTS-MSTEST_CSLA_NET6";

    public ArtefactTemplateDefinition GetDefinition()
    {
      // With an unchanged artefact name and an OutputFolder of C:\Out, the output naming template
      // would give C:\Out\UnitTests.csproj. The Namespace default would be UnitTests.
      return new ArtefactTemplateDefinition
      {
        ArtefactTemplateCode = TemplateCode,
        ArtefactTemplateName = "Test project including CSLA (.NET 6)",
        ArtefactTemplateDescription = "Test project including CSLA (.NET 6)",
        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Projects.Tests.MSTest.CSLA.Net6TestProject.txt",
        PrimaryLanguageCode = "CSHARP",
        ArtefactTypeCode = "PROJECT",
        ArtefactNameTemplate = "UnitTests",
        ArtefactSummaryTemplate = "An MSTest project for CSLA solutions using .NET 6",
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
