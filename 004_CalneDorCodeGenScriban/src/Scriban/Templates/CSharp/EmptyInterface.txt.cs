namespace CalneDor.CodeGen.Scriban.Templates.CSharp;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

internal class EmptyInterface : IArtefactTemplateDefinitionFactory
{
    public const string TemplateCode = "BI-SCRIB-CSHARP-EMPTYINTERFACE";

    public ArtefactTemplateDefinition GetDefinition()
    {
        // For a data structure named Customer, the name template yields ICustomer, and with an
        // ancestor OutputFolder of C:\Src the file becomes C:\Src\ICustomer.cs.
        return new ArtefactTemplateDefinition
        {
            ArtefactTemplateCode = TemplateCode,
            ArtefactTemplateName = "Empty Interface",
            ArtefactTemplateDescription = "Empty C# interface",
            ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.EmptyInterface.txt",
            PrimaryLanguageCode = "CSHARP",
            ArtefactTypeCode = "ITEM",
            ArtefactNameTemplate = "I{{dataStructureName}}",
            ArtefactSummaryTemplate = "A C# interface based on {{dataStructureName}}",
            OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
            OutputEncodingCode = "UTF8BOM",
            ArtefactTemplateCategoryCode = "ITEMS-CSHARP",
            Sequence = 2,
            Properties =
            {
                new ArtefactTemplatePropertyDefinition
                {
                    // Defaults to the ancestor's Namespace, while the Scope property below
                    // defaults to public.
                    ParameterName = "Namespace",
                    ParameterFriendlyName = "Namespace",
                    ParameterDescription = "The namespace for the generated interface",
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
