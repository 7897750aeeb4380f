/*
 * Defines a template for a repository interface, generated per data structure, in the shared
 * ITEMS-CSHARP-DATA_ACCESS category. GetDefinition returns a fresh definition with Namespace and
 * Scope parameters and no helpers or extra languages. The interface name it produces lines up with
 * the class names the repository templates generate.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess
{
    internal class RepositoryInterface : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Other code can look this template up through the constant rather than a repeated string.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-CSHARP-REPOSITORY_INTERFACE";
        
        public ArtefactTemplateDefinition GetDefinition()
        {
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "Repository Interface",
                ArtefactTemplateDescription = "An interface defining the contract of a repository for interacting with a data structure",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess.RepositoryInterface.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "I{{dataStructureName}}Repository",
                ArtefactSummaryTemplate = "The definition of a repository for interacting with {{dataStructureName}} records",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS",
                Sequence = 101,
                Properties = {
                    new()
                    {
                        // Both parameters are plain text boxes without validation rules. Namespace
                        // is derived from the ancestor and Scope defaults to public.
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
