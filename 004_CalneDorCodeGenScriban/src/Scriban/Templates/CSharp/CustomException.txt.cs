/*
 * Describes the built-in Scriban template for a C# exception class. Each GetDefinition call builds
 * a new definition that names the embedded template text, the output path pattern and two editable
 * properties, Namespace and Scope. Unlike the other item templates in the C# category, it sets
 * RequiresDataStructure to false. Its artefact name is therefore the fixed text CustomException
 * rather than one built from a data structure name.
 */
namespace CalneDor.CodeGen.Scriban.Templates.CSharp;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class CustomException : IArtefactTemplateDefinitionFactory
{
    public const string TemplateCode = "BI-SCRIB-CSHARP-EXCEPTION";

    public ArtefactTemplateDefinition GetDefinition()
    {
        // The category code is a literal copy of Category.CategoryCode, so changing that constant
        // does not update this template. With an ancestor OutputFolder of C:\Src, the file is
        // written as C:\Src\CustomException.cs.
        return new ArtefactTemplateDefinition
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "Custom Exception",
            ArtefactTemplateDescription = "A custom exception for enhanced exception management",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.CustomException.txt",
            RequiresDataStructure = false,
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "CustomException",
            ArtefactSummaryTemplate = "A custom exception, offering support for catching and handing custom exceptions",
            OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
            OutputEncodingCode = "UTF8BOM",
            ArtefactTemplateCategoryCode = "ITEMS-CSHARP",
            Sequence = 201,
            Properties =
            {
                new ArtefactTemplatePropertyDefinition
                {
                    // Defaults to the Namespace of an ancestor artefact, so with an ancestor
                    // namespace of Acme.Orders the generated class lands in Acme.Orders unless the
                    // user edits it.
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
