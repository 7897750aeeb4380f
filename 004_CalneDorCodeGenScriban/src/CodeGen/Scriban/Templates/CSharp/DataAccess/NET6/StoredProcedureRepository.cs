/*
 * Defines the NET6 template for a repository class that works through SQL Server stored
 * procedures, generated per data structure, with MSSQL listed as an additional language.
 * GetDefinition builds a fresh definition each call with Namespace, Scope and DatabaseName
 * parameters and two BUILTIN helpers. Apart from its template code, resource path and literal
 * category code, it matches the NET3_1 stored procedure template.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess.NET6
{
    internal class StoredProcedureRepository : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// The NET6 segment distinguishes this code from BI-SCRIB-CSHARP-REPOSITORY_SP, which the
        /// .NET 3.1 variant uses.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-CSHARP-NET6-REPOSITORY_SP";
        
        public ArtefactTemplateDefinition GetDefinition()
        {
            // For a data structure called Invoice, the name template yields InvoiceRepository and
            // the output path ends in InvoiceRepository.cs. Sequence 102 places it before the EF
            // Core repository's 103 in the NET6 category.
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Repository Implementation Using Stored Procedures",
                ArtefactTemplateDescription = "A repository implementation for accessing a SQL Server database via stored procedures",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess.NET6.StoredProcedureRepository.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = @"{{dataStructureName}}Repository",
                ArtefactSummaryTemplate = "A repository implementation that interacts with {{dataStructureName}} records",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS-NET6",
                Sequence = 102,
                AdditionalLanguageCodes = { "MSSQL" },
                Properties = {
                    new()
                    {
                        // The collection initializers below add items to collections the
                        // definition already holds rather than replacing them. Namespace defaults
                        // from the ancestor placeholder, Scope defaults to public, and
                        // DatabaseName is marked Required by its validation XML.
                        ParameterName = "Namespace",
                        ParameterFriendlyName = "Namespace",
                        ParameterDescription = "The namespace for the generated class",
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                        EditorTypeCode = "TEXTBOX"
                    },
                    new()
                    {
                        ParameterName = "Scope",
                        ParameterDescription = "The scope for the generated class",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "public",
                    },
                        new()
                    {
                        ParameterName = "DatabaseName",
                        ParameterFriendlyName = "Database Name",
                        ParameterDescription = "The name of the database that will be accessed by this repository",
                        EditorTypeCode = "TEXTBOX",
                        ValidationRulesXML = "<ValidationRules><Required /></ValidationRules>",
                        DefaultValueTemplate = ""
                    },
                    },
                Helpers =
                {
                    new()
                    {
                        // The two helpers are identified by the BUILTIN source and their helper
                        // type codes, listed in the same order as in the NET3_1 template.
                        CodeGenTemplateSourceCode = "BUILTIN",
                        ArtefactTemplateHelperTypeCode = "BI-SQL-StoredProcedureNameConverter"
                    },
                    new()
                    {
                        CodeGenTemplateSourceCode = "BUILTIN",
                        ArtefactTemplateHelperTypeCode = "BI-CSharp-DataReaderSnippetGenerator"
                    }
                    }
            };
        }

    }
}
