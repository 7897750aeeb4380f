/*
 * Describes the v6.0 counterpart of the v5.5 .editorconfig template. Apart from its template code,
 * embedded path and category code, every value matches that template.
 */
namespace CalneDor.CodeGen.Scriban.Templates.Misc.CSLA.v6_0;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class EditorConfig : IArtefactTemplateDefinitionFactory
{
    public const string TemplateCode = "BI-SCRIB-MISC-CSLA-v6_0-EDITORCONFIG";

    public ArtefactTemplateDefinition GetDefinition()
    {
        // Because the artefact name is the full file name, no extension is appended: an ancestor
        // OutputFolder of C:\Src gives C:\Src\.editorconfig. The file is written as plain UTF8,
        // and the template stays off unless enabled.
        return new ArtefactTemplateDefinition
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = ".editorconfig file",
            ArtefactTemplateDescription = "A basic .editorconfig that disables a couple of CSLA analyzer errors",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.Misc.CSLA.v6_0.EditorConfig.txt",
            RequiresDataStructure = false,
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = ".editorconfig",
            ArtefactSummaryTemplate = "An .editorconfig file for disabling unwanted CSLA analyzer errors",
            OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}",
            OutputEncodingCode = "UTF8",
            ArtefactTemplateCategoryCode = "ITEMS-MISC-CSLA-v6_0",
            DefaultIsEnabled = false,
        };
    }
}
