/*
 * Returns a fixed template definition for a T-SQL stored procedure that retrieves one record of a
 * data structure, sharing its category, properties and helpers with the other stored procedure
 * templates.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.T_SQL.StoredProcedures
{
	internal class Fetch : IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-TSQL-SP-FETCH";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// The artefact name inserts the data structure name: for Order it is spOrder_Fetch,
			// and the file spOrder_Fetch.sql goes into the OutputFolder taken from an ancestor,
			// with encoding code UTF8BOM.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "Stored Procedure - Fetch",
				ArtefactTemplateDescription = "A stored procedure for fetching a single item",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.T_SQL.StoredProcedures.Fetch.txt",
				ArtefactTypeCode = "ITEM",
				RequiresDataStructure = true,
				PrimaryLanguageCode = "MSSQL",
				ArtefactNameTemplate = "sp{{dataStructureName}}_Fetch",
				ArtefactSummaryTemplate = "A T-SQL stored procedure used for retrieving a single {{dataStructureName}} record",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.sql",
				OutputEncodingCode = "UTF8BOM",
				ArtefactTemplateCategoryCode = "ITEMS-T_SQL-STORED_PROCEDURES",
				Properties =
					{
						new ArtefactTemplatePropertyDefinition
							{
								// The role name defaults to UIRights, matching the DatabaseRole
								// template's default name; SchemaName below defaults to dbo and,
								// unlike in Delete, has no friendly name set.
								ParameterName = "DatabaseRoleName",
								ParameterFriendlyName = "Database role name",
								ParameterDescription = "The role to which to assign permissions for this stored procedure",
								DefaultValueTemplate = "UIRights",
								EditorTypeCode = "TEXTBOX"
							},
						new ArtefactTemplatePropertyDefinition
							{
								ParameterName = "SchemaName",
								ParameterDescription = "The schema into which to place this stored procedure",
								EditorTypeCode = "TEXTBOX",
								DefaultValueTemplate = "dbo"
							}
					},
				Helpers =
					{
						new ArtefactTemplateHelperDefinition
							{
								// Both helpers are referred to only by the BUILTIN source code and
								// their type codes.
								CodeGenTemplateSourceCode = "BUILTIN",
								ArtefactTemplateHelperTypeCode = "BI-SQL-StoredProcedureNameConverter"
							},
						new ArtefactTemplateHelperDefinition
							{
								CodeGenTemplateSourceCode = "BUILTIN",
								ArtefactTemplateHelperTypeCode = "BI-SQL-T_SQL-StoredProcedureSnippetGenerator"
							}
					}
			};
		}
	}
}
