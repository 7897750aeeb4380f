/*
 * Defines a template for an in-memory repository class, generated per data structure for tests and
 * demos. It sits in the shared ITEMS-CSHARP-DATA_ACCESS category rather than under a framework
 * version. GetDefinition returns a new definition with two parameters, MSSQL as an additional
 * language code and no helpers.
 */
using System;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess
{
    internal class InMemoryRepository : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-CSHARP-REPOSITORY_IN_MEM";
        
        public ArtefactTemplateDefinition GetDefinition()
        {
            // For a data structure named Customer, this produces CustomerRepository. That is the
            // same name pattern as the stored procedure and EF Core repository templates, which
            // differ from this one by template code and category. Sequence 103 in the shared
            // category follows the repository interface at 101.
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Repository Implementation Using In-Memory Storage",
                ArtefactTemplateDescription = "An in-memory repository implementation for testing and demos",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess.InMemoryRepository.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "{{dataStructureName}}Repository",
                ArtefactSummaryTemplate = "A repository implementation using in-memory storage for tests/demos using {{dataStructureName}} records",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS",
                Sequence = 103,
                AdditionalLanguageCodes = { "MSSQL" },
                Properties = {
                    new()
                    {
                        // Namespace is taken from the ancestor placeholder and Scope defaults to
                        // public. No parameter here has a validation rule.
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
                    }
                    }
            };
        }

    }
}
