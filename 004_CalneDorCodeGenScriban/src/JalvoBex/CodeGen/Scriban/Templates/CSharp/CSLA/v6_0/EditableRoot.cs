/*
 * Builds the code generation template definition for a CSLA editable root object. GetDefinition
 * returns a new ArtefactTemplateDefinition on each call. It names the template body and the naming
 * rules for the artefact and its file, together with the parameters a user can set: namespace,
 * per-operation role lists, child type names and scope. It also lists two built-in helpers. The
 * definition is plain data, and the template engine that reads it is what gives meaning to the
 * placeholders and codes.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v6_0
{
    class EditableRoot : IArtefactTemplateDefinitionFactory
    {
        /// <summary>
        /// Public constant, so other code can name this template without calling GetDefinition. It
        /// is the same value that goes into ArtefactTemplateCode.
        /// </summary>
        public const string TemplateCode = "BI-SCRIB-CSHARP-CSLA-v6_0-EDITABLE_ROOT";

        public ArtefactTemplateDefinition GetDefinition()
        {
            // The name template is the data structure name alone, so a structure named Order
            // yields Order and, through the output template, a file such as Gen\Order.cs. Sequence
            // 1 is the lowest value among the CSLA v6_0 definitions shown.
            return new ArtefactTemplateDefinition()
            {
                ArtefactTemplateCode = TemplateCode,
                ArtefactTemplateName = "CSLA EditableRoot",
                ArtefactTemplateDescription = "A CSLA EditableRoot object",
                ArtefactTemplatePath = "CalneDor.CodeGen.Scriban.Templates.CSharp.CSLA.v6_0.EditableRoot.txt",
                RequiresDataStructure = true,
                PrimaryLanguageCode = "CSHARP",
                ArtefactTypeCode = "ITEM",
                ArtefactNameTemplate = "{{dataStructureName}}",
                ArtefactSummaryTemplate = "A CSLA class of the editable root stereotype, used for editing a {{dataStructureName}} record",
                OutputNamingTemplate = @"{{generation:ancestorProperty:OutputFolder}}\{{generation:artefactName}}.cs",
                OutputEncodingCode = "UTF8BOM",
                ArtefactTemplateCategoryCode = "ITEMS-CSHARP-CSLA-v6_0",
                Sequence = 1,
                Properties =
                {
                    new ArtefactTemplatePropertyDefinition()
                    {
                        // Namespace takes its default from an ancestor. The four Authorisation
                        // entries each hold a comma-separated role list: Fetch defaults to
                        // Managers and Users, while Create, Edit and Delete default to Managers
                        // alone. ChildTypeNames has no default template, and Scope defaults to
                        // public. Only Namespace and ChildTypeNames set a friendly name.
                        ParameterName = "Namespace",
                        ParameterFriendlyName = "Namespace",
                        ParameterDescription = "The namespace for the generated class",
                        DefaultValueTemplate = "{{generation:ancestorProperty:Namespace}}",
                        EditorTypeCode = "TEXTBOX"
                    },
                    new ArtefactTemplatePropertyDefinition()
                    {
                        ParameterName = "Authorisation:Fetch",
                        ParameterDescription = "The comma-separated list of roles authorised to retrieve the object",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "Managers, Users"
                    },
                    new ArtefactTemplatePropertyDefinition()
                    {
                        ParameterName = "Authorisation:Create",
                        ParameterDescription = "The comma-separated list of roles authorised to create the object",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "Managers"
                    },
                    new ArtefactTemplatePropertyDefinition()
                    {
                        ParameterName = "Authorisation:Edit",
                        ParameterDescription = "The comma-separated list of roles authorised to edit the object",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "Managers"
                    },
                    new ArtefactTemplatePropertyDefinition()
                    {
                        ParameterName = "Authorisation:Delete",
                        ParameterDescription = "The comma-separated list of roles authorised to delete the object",
                        EditorTypeCode = "TEXTBOX",
                        DefaultValueTemplate = "Managers"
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
                        // The same two BUILTIN helpers, by type code, as the other CSLA object
                        // templates here: one for field names and one for code snippets.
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
