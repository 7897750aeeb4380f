/*
 * Supplies the definition of a template that emits an empty C# dependency-injection registration
 * class. The template needs no data structure, is off by default like its DI category, and is
 * built afresh on each GetDefinition call.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.DI
{
    class EmptyServiceCollectionExtensions: IArtefactTemplateDefinitionFactory
    {

        public const string TemplateCode = "BI-SCRIB-CSHARP-EMPTY_DI_REGISTRATIONS";

        /// <summary>
        /// The artefact name is the fixed "ServiceCollectionExtensions". If OutputFolder resolves
        /// to "Gen" and artefactName to that name, the naming template gives
        /// Gen\ServiceCollectionExtensions.cs, because "\\" in a C# literal is one backslash. The
        /// category is written as the literal "ITEMS-CSHARP-DI" rather than as DI
        /// Category.CategoryCode, so renaming one leaves the other unchanged.
        /// </summary>
        public ArtefactTemplateDefinition GetDefinition()
                    => new ArtefactTemplateDefinition
                    {
                        ArtefactTemplateCode = TemplateCode,
                        ArtefactTemplateName = "Service Collection Extensions",
                        ArtefactTemplateDescription = "Empty DI registration class",
                        ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.DI.EmptyServiceCollectionExtensions.txt",
                        PrimaryLanguageCode = "CSHARP",
                        ArtefactTypeCode = "ITEM",
                        ArtefactNameTemplate = "ServiceCollectionExtensions",
                        ArtefactSummaryTemplate = "A C# class for DI service registrations",
                        OutputNamingTemplate = "{{generation:ancestorProperty:OutputFolder}}\\{{generation:artefactName}}.cs",
                        OutputEncodingCode = "UTF8BOM",
                        ArtefactTemplateCategoryCode = "ITEMS-CSHARP-DI",
                        DefaultIsEnabled = false
                    };
    }
}
