/*
 * Supplies the definition of an empty MSSQL database project template under the T-SQL category.
 * Each GetDefinition call returns a new definition. The output name ends in .sqlproj instead of
 * .csproj, and the encoding code is UTF8BOM instead of UTF8. Besides the Namespace and
 * OutputFolder properties, the definition attaches one helper from the BUILTIN source, with the
 * helper type code BI-GuidUtilities.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.Projects.T_SQL
{
  internal class EmptyDatabaseProject: IArtefactTemplateDefinitionFactory
  {
    /// <summary>
    /// Uses T_SQL with an underscore, as the namespace does.
    /// </summary>
    public const string TemplateCode = "BI-SCRIB-PROJ-T_SQL-DATABASE_PROJECT";

    public ArtefactTemplateDefinition GetDefinition()
    {
      // The default artefact name is DataStorage. With OutputFolder set to C:\Out, the output path
      // would be C:\Out\DataStorage.sqlproj.
      return new ArtefactTemplateDefinition
      {
        ArtefactTemplateCode = TemplateCode,
        ArtefactTemplateName = "Empty MSSQL Database Project",
        ArtefactTemplateDescription = "Empty database project for managing MSSQL object definitions",
        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Projects.T_SQL.EmptyDatabaseProject.txt",
        PrimaryLanguageCode = "CSHARP",
        ArtefactTypeCode = "PROJECT",
        ArtefactNameTemplate = "DataStorage",
        ArtefactSummaryTemplate = "A database project for managing T-SQL database object definitions",
        OutputNamingTemplate = @"{{generation:Property:OutputFolder}}\{{generation:artefactName}}.sqlproj",
        OutputEncodingCode = "UTF8BOM",
        ArtefactTemplateCategoryCode = Category.CategoryCode,
        Properties =
        {
          new ArtefactTemplatePropertyDefinition
          {
            // Described here as the root namespace for the project, and defaulted from the
            // artefact name, as in the other project templates.
            ParameterName = "Namespace",
            ParameterFriendlyName = "Namespace",
            ParameterDescription = "The root namespace for the project",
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
        },
        Helpers =
        {
          new ArtefactTemplateHelperDefinition
          {
            // This is the only definition shown with a Helpers entry. The source and helper type
            // are given as plain codes, so they must match whatever the helper lookup uses.
            CodeGenTemplateSourceCode = "BUILTIN",
            ArtefactTemplateHelperTypeCode = "BI-GuidUtilities"
          },
        }
      };
    }
  }
}
