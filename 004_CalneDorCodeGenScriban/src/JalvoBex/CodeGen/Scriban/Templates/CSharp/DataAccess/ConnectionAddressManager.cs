/*
 * Defines a template for a single class that, according to its summary, reads connection strings
 * from configuration. It sits directly in the ITEMS-CSHARP-DATA_ACCESS category rather than a
 * framework-specific child. GetDefinition returns a new definition with Namespace and Scope
 * parameters and no helpers.
 */
using System.Linq;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess
{
    internal class ConnectionAddressManager : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Other code can refer to this template through the constant instead of retyping the
        /// string.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-CSHARP-CONNECTION_MANAGER";
        
        public ArtefactTemplateDefinition GetDefinition()
        {
            // RequiresDataStructure is false and the name template has no placeholder, so every
            // generation produces ConnectionAddressManager.cs in the OutputFolder. Sequence 1 puts
            // it before TransactionScopeFactory at 2 and DI registrations at 3.
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Connection Address Manager",
                ArtefactTemplateDescription = "A class that accesses connection strings from configuration",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess.ConnectionAddressManager.txt",
                RequiresDataStructure = false,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "ConnectionAddressManager",
                ArtefactSummaryTemplate = "The C# class that is responsible for accessing connection strings from configuration",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS",
                Sequence = 1,
                Properties = {
                    new()
                    {
                        // Namespace defaults from the ancestor's Namespace placeholder and Scope
                        // defaults to public. Neither parameter has a validation rule.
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
