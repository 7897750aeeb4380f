/*
 * Defines the template for a CSLA v6.0 command class, generated per data structure and named with
 * a Recorder suffix. GetDefinition returns a new definition listing four text parameters and the
 * same two built-in helpers as the EditableChild template. The category is given as the literal
 * v6_0 category code rather than its constant.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v6_0
{
    internal class Command : IArtefactTemplateDefinitionFactory
    {
        public const string TemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-COMMAND";
        
        public ArtefactTemplateDefinition GetDefinition()
        {
            // For a data structure named Order, the artefact name becomes OrderRecorder and the
            // output becomes OrderRecorder.cs under the OutputFolder placeholder. Sequence 8
            // places it after EditableChild's 3 within the same category.
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "CSLA Command",
                ArtefactTemplateDescription = "A CSLA command object",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v6_0.Command.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "{{dataStructureName}}Recorder",
                ArtefactSummaryTemplate = "A CSLA class of the command stereotype, used for modifying a {{dataStructureName}} record",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-CSHARP-CSLA-v6_0",
                Sequence = 8,
                Properties = {
                    new()
                    {
                        // Authorisation:Fetch holds its roles as one comma-separated string, with
                        // the default Managers, Users and a space after the comma. Nothing in this
                        // definition splits that string. OperationName defaults to ExecuteAsync.
                        // None of the four parameters carries a validation rule.
                        ParameterName = "Namespace",
                        ParameterFriendlyName = "Namespace",
                        ParameterDescription = "The namespace for the generated class",
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                        EditorTypeCode = "TEXTBOX"
                    },
                    new()
                    {
                        ParameterName = "Authorisation:Fetch",
                        ParameterDescription = "The comma-separated list of roles authorised to execute the operation",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "Managers, Users"
                    },
                    new()
                    {
                        ParameterName = "OperationName",
                        ParameterFriendlyName = "Operation name",
                        ParameterDescription = "The name of the operation that is to be performed",
                        DefaultValueTemplate = "ExecuteAsync",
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
                        // The field name converter's code has no version segment, while the
                        // snippet generator's code includes v6_0, tying that helper to this CSLA
                        // version.
                        CodeGenTemplateSourceCode = "BUILTIN",
                        ArtefactTemplateHelperTypeCode = "BI-CSharp-CSLA-CSLAFieldNameConverter"
                    },
                    new()
                    {
                        CodeGenTemplateSourceCode = "BUILTIN",
                        ArtefactTemplateHelperTypeCode = "BI-CSharp-CSLA-v6_0-CSLASnippetGenerator"
                    }
                    }
            };
        }

    }
}
