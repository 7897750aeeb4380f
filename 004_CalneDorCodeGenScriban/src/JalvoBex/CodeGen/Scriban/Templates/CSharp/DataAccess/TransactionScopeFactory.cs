/*
 * Defines a template for a single class that creates transaction scopes, filed directly under
 * ITEMS-CSHARP-DATA_ACCESS. GetDefinition returns a new definition each call with Namespace and
 * Scope parameters and no helpers, so callers may change the result without affecting later calls.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess
{
    internal class TransactionScopeFactory : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Other code can reference this template through the constant instead of repeating the
        /// string.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-CSHARP-TRANS_SCOPE_FACTORY";
        
        public ArtefactTemplateDefinition GetDefinition()
        {
            // No data structure is needed and the name is fixed, so the output is always
            // TransactionScopeFactory.cs under the OutputFolder placeholder. Sequence 2 places it
            // between the connection address manager at 1 and the DI registrations at 3.
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Transaction Scope Factory",
                ArtefactTemplateDescription = "A factory for creating transaction scopes",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess.TransactionScopeFactory.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "TransactionScopeFactory",
                ArtefactSummaryTemplate = "A factory for the managed creation of transaction scopes",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS",
                Sequence = 2,
                Properties = {
                    new()
                    {
                        // Namespace defaults from the ancestor placeholder and Scope defaults to
                        // public. There are no validation rules, so both fields may be left at
                        // their defaults.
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
