/*
 * Returns a fixed template definition for a T-SQL stored procedure that updates one existing
 * record of a data structure, in the ITEMS-T_SQL-STORED_PROCEDURES category with role and schema
 * properties and two helpers.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.T_SQL.StoredProcedures
{
	internal class Update : IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-TSQL-SP-UPDATE";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// The name follows sp, then the data structure name, then _Update, so Order gives
			// spOrder_Update and the output file spOrder_Update.sql in the OutputFolder read from
			// an ancestor, while this definition declares no OutputFolder of its own.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "Stored Procedure - Update",
				ArtefactTemplateDescription = "A stored procedure for updating a single item",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.T_SQL.StoredProcedures.Update.txt",
				ArtefactTypeCode = "ITEM",
				RequiresDataStructure = true,
				PrimaryLanguageCode = "MSSQL",
				ArtefactNameTemplate = "sp{{dataStructureName}}_Update",
				ArtefactSummaryTemplate = "A T-SQL stored procedure used for updating a single existing {{dataStructureName}} record",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.sql",
				OutputEncodingCode = "UTF8BOM",
				ArtefactTemplateCategoryCode = "ITEMS-T_SQL-STORED_PROCEDURES",
				Properties =
					{
						new ArtefactTemplatePropertyDefinition
							{
								// Defaults are UIRights for the role, the default name of the
								// DatabaseRole template, and dbo for the schema; both are edited
								// in textboxes.
								ParameterName = "DatabaseRoleName",
								ParameterFriendlyName = "Database role name",
								ParameterDescription = "The role to which to assign permissions for this stored procedure",
								DefaultValueTemplate = "UIRights",
								EditorTypeCode = "TEXTBOX"
							},
						new ArtefactTemplatePropertyDefinition
							{
								ParameterName = "SchemaName",
								ParameterFriendlyName = "Schema name",
								ParameterDescription = "The schema into which to place this stored procedure",
								EditorTypeCode = "TEXTBOX",
								DefaultValueTemplate = "dbo"
							}
					},
				Helpers =
					{
						new ArtefactTemplateHelperDefinition
							{
								// Same BUILTIN helper pair as Delete, Fetch, FetchList and Insert.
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
