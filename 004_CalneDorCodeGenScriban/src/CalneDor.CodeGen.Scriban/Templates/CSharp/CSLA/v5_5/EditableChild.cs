/*
 * Defines the Scriban template for a CSLA editable child class, with one C# file per data
 * structure, named after that data structure and written with output encoding code UTF8BOM. It
 * offers four properties for the user to set, and it names two helper types from the BUILTIN
 * source for the template to render with. ArtefactTemplateDefinitionFactory builds definitions of
 * this same shape from stored templates.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v5_5
{
    internal class EditableChild : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-CSHARP-CSLA-v5_5-EDITABLE_CHILD";
        
        public ArtefactTemplateDefinition GetDefinition()
        {
            // ArtefactTemplatePath is the dotted resource name of the template text, and the
            // assembly retriever loads a resource by such a name. The output path puts the
            // artefact name plus .cs under the ancestor property OutputFolder: an artefact named
            // Order becomes Order.cs in that folder.
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "CSLA EditableChild",
                ArtefactTemplateDescription = "A CSLA EditableChild object",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v5_5.EditableChild.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "{{dataStructureName}}",
                ArtefactSummaryTemplate = "A CSLA class of the editable child stereotype, used for editing a {{dataStructureName}} record",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-CSHARP-CSLA-v5_5",
                Sequence = 3,
                Properties = {
                    new()
                    {
                        // Namespace defaults to the ancestor's Namespace property, and
                        // RootObjectTypeName alone carries a Required validation rule.
                        // ChildTypeNames is free text holding a comma-separated list, and Scope
                        // defaults to public.
                        ParameterName = "Namespace",
                        ParameterFriendlyName = "Namespace",
                        ParameterDescription = "The namespace for the generated class",
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                        EditorTypeCode = "TEXTBOX"
                    },
                    new()
                    {
                        ParameterName = "RootObjectTypeName",
                        ParameterFriendlyName = "Root object type name",
                        ParameterDescription = "The type of the object forming the root of the object graph",
                        ValidationRulesXML = "<ValidationRules><Required /></ValidationRules>",
                        EditorTypeCode = "TEXTBOX"
                    },
                    new()
                    {
                        ParameterName = "ChildTypeNames",
                        ParameterFriendlyName = "Child type names",
                        ParameterDescription = "Comma-separated list of type names of any children that will be exposed by this class",
                        EditorTypeCode = "TEXTBOX"
                    },
                    new()
                    {
                        ParameterName = "Scope",
                        ParameterDescription = "The scope for the generated class",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "public",
                    }                  
                    },
                Helpers =
                {
                    new()
                    {
                        // Both helpers come from the BUILTIN source and are named by helper type
                        // code, the same source-and-code form that
                        // ArtefactTemplateDefinitionFactory produces.
                        CodeGenTemplateSourceCode = "BUILTIN",
                        ArtefactTemplateHelperTypeCode = "BI-CSharp-CSLA-CSLAFieldNameConverter"
                    },
                    new()
                    {
                        CodeGenTemplateSourceCode = "BUILTIN",
                        ArtefactTemplateHelperTypeCode = "BI-CSharp-CSLA-v5_5-CSLASnippetGenerator"
                    }
                    }
            };
        }

    }
}
