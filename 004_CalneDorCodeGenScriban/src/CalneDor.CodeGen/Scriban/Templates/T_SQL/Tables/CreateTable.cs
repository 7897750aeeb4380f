/*
 * Describes the CREATE TABLE script template. It gives the location of the Scriban text, requires
 * a data structure, and sets how the artefact and its output file are named. It also declares two
 * editable settings and a built-in T-SQL table snippet helper. GetDefinition builds all of this in
 * one object initialiser and fills the Properties and Helpers collections in place.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.T_SQL.Tables
{
    /// <summary>
    /// The category code "ITEMS-T_SQL-TABLES" is a literal copy of Tables.Category.CategoryCode and
    /// not a reference to it, so renaming either one silently breaks the link.
    /// </summary>
    internal class CreateTable : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-TSQL-TABLE-CREATE";

        /// <summary>
        /// For a data structure named Customer, the name template gives "Customer". The output path
        /// is then the inherited OutputFolder followed by "\Customer.sql", and the verbatim string
        /// keeps the backslash literal. ArtefactTemplatePath mirrors this class's namespace and
        /// name plus ".txt", but it is fixed text and does not follow the class if the class moves.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition() =>
            new ArtefactTemplateDefinition
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Table - Create",
                ArtefactTemplateDescription = "A CREATE TABLE script",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.T_SQL.Tables.CreateTable.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "MSSQL",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "{{dataStructureName}}",
                ArtefactSummaryTemplate = "A T-SQL table used for persisting {{dataStructureName}} records",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.sql",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-T_SQL-TABLES",
                Properties =
                {
                    new ArtefactTemplatePropertyDefinition
                    {
                        // Both settings are edited in a textbox and default to fixed text, "dbo"
                        // for the schema and "PRIMARY" for the filegroup. Neither default depends
                        // on the data structure.
                        ParameterName = "SchemaName",
                        ParameterFriendlyName = "Schema name",
                        ParameterDescription = "The schema into which to place this table",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "dbo"
                    },
                    new ArtefactTemplatePropertyDefinition
                    {
                        ParameterName = "FileGroup",
                        ParameterDescription = "The filegroup into which to place this table",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "PRIMARY"
                    }
                },
                Helpers =
                {
                    new ArtefactTemplateHelperDefinition{ CodeGenTemplateSourceCode = "BUILTIN", ArtefactTemplateHelperTypeCode = "BI-SQL-T_SQL-TableSnippetGenerator" }
                }
            };
    }
}
