/*
 * Describes the built-in template for an empty C# class, and each GetDefinition call returns a new
 * definition. The class takes its name from the data structure it is generated for. Its file is
 * named after that artefact inside the ancestor's output folder and is written as UTF-8 with a
 * byte order mark.
 */
namespace CalneDor.CodeGen.Scriban.Templates.CSharp;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class EmptyClass : IArtefactTemplateDefinitionFactory
{
    public const string TemplateCode = "BI-SCRIB-CSHARP-EMPTYCLASS";

    public ArtefactTemplateDefinition GetDefinition()
    {
        // For a data structure named Customer, the artefact is Customer, and with an ancestor
        // OutputFolder of C:\Src the file becomes C:\Src\Customer.cs.
        return new ArtefactTemplateDefinition
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "Empty Class",
            ArtefactTemplateDescription = "Empty C# class",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.EmptyClass.txt",
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "{{dataStructureName}}",
            ArtefactSummaryTemplate = "A C# class based on {{dataStructureName}}",
            OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
            OutputEncodingCode = "UTF8BOM",
            ArtefactTemplateCategoryCode = "ITEMS-CSHARP",
            Sequence = 1,
            Properties =
            {
                new ArtefactTemplatePropertyDefinition
                {
                    // The Scope property below defaults to the literal public, and only this
                    // Namespace property sets a friendly name.
                    ParameterName = "Namespace",
                    ParameterFriendlyName = "Namespace",
                    ParameterDescription = "The namespace for the generated class",
                    DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                    EditorTypeCode = "TEXTBOX"
                },
                new ArtefactTemplatePropertyDefinition
                {
                    ParameterName = "Scope",
                    ParameterDescription = "The scope for the generated class",
                    EditorTypeCode = "TEXTBOX",
                    DefaultValueTemplate = "public"
                },
            }
        };
    }
}
