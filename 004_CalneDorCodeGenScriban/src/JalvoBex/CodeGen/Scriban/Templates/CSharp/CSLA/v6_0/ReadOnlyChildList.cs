/*
 * Builds the code generation template definition for a CSLA read-only child list. GetDefinition
 * returns a new ArtefactTemplateDefinition each time. It sets the body path, artefact and file
 * naming, three parameters and two built-in helpers. The list's default child type matches the
 * artefact name that the ReadOnlyChild template produces.
 */
using System.Collections.Generic;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v6_0
{
    class ReadOnlyChildList : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Public constant equal to the ArtefactTemplateCode set below, usable without creating the
        /// definition.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-RO_CHILD_LIST";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // The name template adds List to the data structure name, so Order gives OrderList,
            // written as OrderList.cs under the ancestor's OutputFolder. Sequence is 5.
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "CSLA ReadOnlyChildList",
                ArtefactTemplateDescription = "A CSLA ReadOnlyChildList object",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v6_0.ReadOnlyChildList.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "{{dataStructureName}}List",
                ArtefactSummaryTemplate = "A CSLA class of the readonly child list stereotype, used for exposing a set of {{dataStructureName}} records",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-CSHARP-CSLA-v6_0",
                Sequence = 5,
                Properties =
                {
                    new ArtefactTemplatePropertyDefinition()
                    {
                        // ChildTypeName defaults to the data structure name plus Info. For Order
                        // that is OrderInfo, the same name the ReadOnlyChild template gives its
                        // artefact. Namespace defaults from an ancestor, and Scope defaults to
                        // public.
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
                        // Same pair of BUILTIN helpers, by type code, as the other CSLA object
                        // templates in this folder.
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
