/*
 * Defines the template for a repository class built on EF Core in the NET6 category, producing one
 * item per data structure. GetDefinition returns a new definition with three text parameters.
 * Unlike the stored procedure variants, it has no helpers and no extra language codes.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess.NET6
{
    internal class EfCoreRepository : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// The NET6 segment keeps this code distinct from the other repository template codes, such
        /// as BI-SCRIB-CSHARP-NET6-REPOSITORY_SP.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-CSHARP-NET6-REPOSITORY_EFCORE";
        
        public ArtefactTemplateDefinition GetDefinition()
        {
            // Sequence 103 orders it after the NET6 stored procedure repository at 102. The name
            // template lacks the verbatim prefix, but it contains no backslashes, so the string is
            // the same either way.
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Repository Implementation Using EF Core",
                ArtefactTemplateDescription = "A repository implementation for accessing a SQL Server database via EF Core",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess.NET6.EfCoreRepository.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "{{dataStructureName}}Repository",
                ArtefactSummaryTemplate = "A repository implementation that interacts with {{dataStructureName}} records",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS-NET6",
                Sequence = 103,
                Properties = {
                    new()
                    {
                        // Scope defaults to internal here, whereas the stored procedure templates
                        // use public. DbContextTypeName is Required and defaults to
                        // ApplicationDbContext, so the field starts with a value.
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
                        DefaultValueTemplate = "internal",
                    },
                    new()
                    {
                        ParameterName = "DbContextTypeName",
                        ParameterFriendlyName = "DbContext Type Name",
                        ParameterDescription = "The name of the DbContext class used by this repository",
                        EditorTypeCode = "TEXTBOX",
                        ValidationRulesXML = "<ValidationRules><Required /></ValidationRules>",
                        DefaultValueTemplate = "ApplicationDbContext"
                    },
                    }
            };
        }

    }
}
