/*
 * Builds the template definition for a C# class that registers the factories of the generated CSLA
 * objects with dependency injection. GetDefinition returns a new ArtefactTemplateDefinition that
 * sets no properties, no helpers and no RequiresDataStructure value.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v6_0
{
    internal class ServiceCollectionExtensions : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-DI_REGISTRATIONS";
        
        public ArtefactTemplateDefinition GetDefinition()
        {
            // The name template has no placeholder, so the artefact is always
            // ServiceCollectionExtensions. Its file is ServiceCollectionExtensions.cs under the
            // ancestor's OutputFolder. Sequence is 9, the highest among the CSLA v6_0 definitions
            // shown.
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "DI Registrations - CSLA Objects",
                ArtefactTemplateDescription = "DI registration class for registering the factories of CSLA objects",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v6_0.ServiceCollectionExtensions.txt",
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "ServiceCollectionExtensions",
                ArtefactSummaryTemplate = "A C# class for DI service registrations of the factories of the CSLA objects",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-CSHARP-CSLA-v6_0",
                Sequence = 9
            };
        }

    }
}
