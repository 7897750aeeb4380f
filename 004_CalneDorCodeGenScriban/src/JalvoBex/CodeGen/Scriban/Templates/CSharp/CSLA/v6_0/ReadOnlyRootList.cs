/*
 * Builds the code generation template definition for a CSLA read-only root list. GetDefinition
 * returns a new ArtefactTemplateDefinition on every call, so callers share no state. Alongside the
 * usual namespace, child type and scope parameters, it adds one Authorisation:Fetch role list.
 * That makes it the only list template here with a role setting.
 */
using System.Collections.Generic;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v6_0
{
    class ReadOnlyRootList : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Public constant carrying the same code as ArtefactTemplateCode, so it can be referenced
        /// without building the definition.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-RO_ROOT_LIST";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // The name template adds List to the data structure name, so Order gives OrderList.
            // This is the same name template that ReadOnlyChildList uses. Sequence is 7.
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "CSLA ReadOnlyRootList",
                ArtefactTemplateDescription = "A CSLA ReadOnlyRootList object",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v6_0.ReadOnlyRootList.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "{{dataStructureName}}List",
                ArtefactSummaryTemplate = "A CSLA class of the readonly root list stereotype, used for retrieving a set of {{dataStructureName}} records",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-CSHARP-CSLA-v6_0",
                Sequence = 7,
                Properties =
                {
                    new ArtefactTemplatePropertyDefinition()
                    {
                        // ChildTypeName defaults to the data structure name plus Info, which
                        // matches the ReadOnlyChild artefact name. Authorisation:Fetch defaults to
                        // Managers and Users, and there are no Create, Edit or Delete entries as
                        // in EditableRoot. Scope defaults to public.
                        ParameterName = "Namespace",
                        ParameterFriendlyName = "Namespace",
                        ParameterDescription = "The namespace for the generated class",
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                        EditorTypeCode = "TEXTBOX"
                    },
                    new ArtefactTemplatePropertyDefinition()
                    {
                        ParameterName = "ChildTypeName",
                        ParameterFriendlyName = "Child type name",
                        ParameterDescription = "The name of the child class that the list exposes",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "{{dataStructureName}}Info"
                    },
                    new ArtefactTemplatePropertyDefinition()
                    {
                        ParameterName = "Authorisation:Fetch",
                        ParameterDescription = "The comma-separated list of roles authorised to retrieve the list",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "Managers, Users"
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
                        // The two BUILTIN helpers are the same as in the other CSLA object
                        // templates.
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
