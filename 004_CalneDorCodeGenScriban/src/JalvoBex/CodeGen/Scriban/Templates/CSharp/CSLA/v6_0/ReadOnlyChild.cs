/*
 * Builds the code generation template definition for a CSLA read-only child object. GetDefinition
 * creates a new ArtefactTemplateDefinition on every call. The definition holds the template body
 * path, the naming rules, three parameters (namespace, child type names, scope) and two built-in
 * helpers.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v6_0
{
    class ReadOnlyChild : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Public constant holding the code that ArtefactTemplateCode is set to, so the code can be
        /// used without building the definition.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-RO_CHILD";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // The name template adds Info to the data structure name, so Order becomes OrderInfo.
            // ReadOnlyChildList and ReadOnlyRootList use that same form as their default
            // ChildTypeName. Sequence is 6.
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "CSLA ReadOnlyChild",
                ArtefactTemplateDescription = "A CSLA ReadOnlyChild object",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v6_0.ReadOnlyChild.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "{{dataStructureName}}Info",
                ArtefactSummaryTemplate = "A CSLA class of the readonly child stereotype, used for exposing a single {{dataStructureName}} record",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-CSHARP-CSLA-v6_0",
                Sequence = 6,
                Properties =
                {
                    new ArtefactTemplatePropertyDefinition()
                    {
                        // Namespace comes from an ancestor by default. ChildTypeNames is a
                        // comma-separated list with no default template. Scope defaults to public.
                        ParameterName = "Namespace",
                        ParameterFriendlyName = "Namespace",
                        ParameterDescription = "The namespace for the generated class",
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                        EditorTypeCode = "TEXTBOX"
                    },
                    new ArtefactTemplatePropertyDefinition()
                    {
                        ParameterName = "ChildTypeNames",
                        ParameterFriendlyName = "Child type names",
                        ParameterDescription = "Comma-separated list of type names of any children that will be exposed by this class",
                        EditorTypeCode = "TEXTBOX"
                    },
                    new ArtefactTemplatePropertyDefinition()
                    {
                        ParameterName = "Scope",
                        ParameterDescription = "The scope for the generated class",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "public"
                    }
                },
                Helpers =
                {
                    new ArtefactTemplateHelperDefinition()
                    {
                        // Helpers are the same BUILTIN field name converter and v6_0 snippet
                        // generator that the other CSLA object templates list.
                        CodeGenTemplateSourceCode = "BUILTIN",
                        ArtefactTemplateHelperTypeCode = "BI-CSharp-CSLA-CSLAFieldNameConverter"
                    },
                    new ArtefactTemplateHelperDefinition()
                    {
                        CodeGenTemplateSourceCode = "BUILTIN",
                        ArtefactTemplateHelperTypeCode = "BI-CSharp-CSLA-v6_0-CSLASnippetGenerator"
                    },
                }
            };
        }
    }
}
