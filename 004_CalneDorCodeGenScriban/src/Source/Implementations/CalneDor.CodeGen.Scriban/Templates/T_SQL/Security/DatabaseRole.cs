/*
 * Returns a fixed template definition for a T-SQL script creating a database role, in the Security
 * category, with no properties of its own.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.T_SQL.Security
{
	internal class DatabaseRole : IArtefactTemplateDefinitionFactory
	{
		public const string TemplateCode = "BI-SCRIB-TSQL-DATABASE-ROLE";

		public ArtefactTemplateDefinition GetDefinition()
		{
			// RequiresDataStructure is false and the name UIRights has no dataStructureName
			// placeholder; UIRights is also the default DatabaseRoleName of the stored procedure
			// templates, and OutputFolder is read from an ancestor's property.
			return new ArtefactTemplateDefinition
			{
				ArtefactTemplateCode = TemplateCode,
				ArtefactTemplateName = "Database Role",
				ArtefactTemplateDescription = "A script to create a database role",
				ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.T_SQL.Security.DatabaseRole.txt",
				RequiresDataStructure = false,
				PrimaryLanguageCode = "MSSQL",
				ArtefactTypeCode = "ITEM",
				ArtefactNameTemplate = "UIRights",
				ArtefactSummaryTemplate = "Creation script for a T-SQL database role for granting access to database objects",
				OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.sql",
				OutputEncodingCode = "UTF8BOM",
				ArtefactTemplateCategoryCode = "ITEMS-T_SQL-SECURITY"
			};
		}
	}
}
