/*
 * Supplies the definition of a .NET Core 3.1 MSTest project template for CSLA solutions, under the
 * PROJECTS_TESTS_MSTEST_CSLA category. It is built the same way as the .NET 6 test template and
 * differs in its code, names, summary and resource path. Each call to GetDefinition returns a new
 * definition with the UnitTests default name and the Namespace and OutputFolder properties.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.Tests.MSTest.CSLA
{
  internal class NetCore31TestProject : IArtefactTemplateDefinitionFactory
  {
    /// <summary>
    /// Differs from the .NET 6 test template's code only in its final segment.
    /// </summary>
    public const string TemplateCode = "BI-SCRIB-PROJ-TESTS-MSTEST_CSLA_NETCORE31";

    public ArtefactTemplateDefinition GetDefinition()
    {
      // ArtefactTemplatePath is the namespace, class name and .txt as a literal. Renaming
      // NetCore31TestProject leaves the path pointing at the old name.
      return new ArtefactTemplateDefinition
      {
        ArtefactTemplateCode = TemplateCode,
        ArtefactTemplateName = "Test project including CSLA (.NET Core 3.1)",
        ArtefactTemplateDescription = "Test project including CSLA (.NET Core 3.1)",
        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Projects.Tests.MSTest.CSLA.NetCore31TestProject.txt",
        PrimaryLanguageCode = "CSHARP",
        ArtefactTypeCode = "PROJECT",
        ArtefactNameTemplate = "UnitTests",
        ArtefactSummaryTemplate = "An MSTest project for CSLA solutions using .NET Core 3.1",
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
