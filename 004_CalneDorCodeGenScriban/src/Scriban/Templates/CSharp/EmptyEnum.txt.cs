/*
 * Describes the built-in template for an empty C# enum, and each GetDefinition call returns a new
 * definition. It shares the ITEMS-CSHARP category with the class and interface templates and takes
 * its artefact name straight from the data structure name. It carries the same Namespace and Scope
 * properties as those templates, with Scope defaulting to public.
 */
namespace CalneDor.CodeGen.Scriban.Templates.CSharp;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class EmptyEnum : IArtefactTemplateDefinitionFactory
{
    public const string TemplateCode = "BI-SCRIB-CSHARP-EMPTYENUM";

    public ArtefactTemplateDefinition GetDefinition()
    {
        // Sequence 3 can be compared with 1 for EmptyClass and 2 for EmptyInterface in the same
        // category. A data structure named Status gives Status.cs inside the ancestor's output
        // folder.
        return new ArtefactTemplateDefinition
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "Empty Enum",
            ArtefactTemplateDescription = "Empty C# enum",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.EmptyEnum.txt",
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "{{dataStructureName}}",
            ArtefactSummaryTemplate = "A C# enum exposing values representing",
            OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
            OutputEncodingCode = "UTF8BOM",
            ArtefactTemplateCategoryCode = "ITEMS-CSHARP",
            Sequence = 3,
            Properties =
            {
                new ArtefactTemplatePropertyDefinition
                {
                    // Defaults to an ancestor's Namespace, so the enum follows the namespace of
                    // the artefact it is generated under unless the user edits it.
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
