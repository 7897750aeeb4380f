/*
 * Describes the template for the NET6 data access registration class. GetDefinition returns a new
 * definition on each call, carrying one parameter that supplies the root namespace. It shares its
 * display name, description and Sequence 3 with the NET3_1 variant and differs mainly in template
 * code, resource path and the literal category code it points to.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess.NET6
{
    internal class ServiceCollectionExtensions : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Adding NET6 to the code keeps it apart from
        /// BI-SCRIB-CSHARP-DATA_ACCESS-DI_REGISTRATIONS, the .NET 3.1 variant.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-CSHARP-DATA_ACCESS-NET6-DI_REGISTRATIONS";
        
        public ArtefactTemplateDefinition GetDefinition()
        {
            // The artefact name has no placeholder, so each generation writes
            // ServiceCollectionExtensions.cs into the folder given by the OutputFolder
            // placeholder. The verbatim string keeps the backslash literal.
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "DI Registrations - Data Access",
                ArtefactTemplateDescription = "DI registration class for registering data access services",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess.NET6.ServiceCollectionExtensions.txt",
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "ServiceCollectionExtensions",
                ArtefactSummaryTemplate = "A C# class for DI service registrations of services in the data access layer",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-CSHARP-DATA_ACCESS-NET6",
                Sequence = 3,
                Properties = {
                    new()
                    {
                        // The root namespace defaults from the ancestor's Namespace placeholder
                        // and has no validation rule.
                        ParameterName = "RootNamespace",
                        ParameterFriendlyName = "Root Namespace",
                        ParameterDescription = "The namespace for other classes in the root of the same assembly",
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                        EditorTypeCode = "TEXTBOX"
                    }
                    }
            };
        }

    }
}
