/*
 * Builds the code generation template definition for a CSLA editable child list. GetDefinition
 * returns a new ArtefactTemplateDefinition that names the template body, sets how the artefact and
 * its output file are named, and lists three editable parameters and two built-in helpers. No
 * state is kept between calls, so each caller gets its own object.
 */
using System.Collections.Generic;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v6_0
{
    class EditableChildList : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Public constant, so other code can refer to this template by its code without building
        /// the definition. It is also the value assigned to ArtefactTemplateCode below.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-EDITABLE_CHILD_LIST";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // The name template appends s to the data structure name, so a structure named Order
            // gives the artefact Orders. The output template then joins the ancestor's
            // OutputFolder and that name with a backslash, for example Gen\Orders.cs. Sequence is
            // 2, against 1 for EditableRoot in the same category.
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "CSLA EditableChildList",
                ArtefactTemplateDescription = "A CSLA EditableChildList object",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v6_0.EditableChildList.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "{{dataStructureName}}s",
                ArtefactSummaryTemplate = "A CSLA class of the editable child list stereotype, used for editing a set of {{dataStructureName}} records",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-CSHARP-CSLA-v6_0",
                Sequence = 2,
                Properties =
                {
                    new ArtefactTemplatePropertyDefinition()
                    {
                        // Namespace defaults to the ancestor's value. ChildTypeName defaults to
                        // the bare data structure name, the same name EditableRoot gives its
                        // artefact. Scope defaults to public and has no friendly name.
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
                        DefaultValueTemplate = "{{dataStructureName}}"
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
                        // Both helpers are picked by type code from the BUILTIN source. The other
                        // four CSLA object templates in this folder list the same pair.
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
