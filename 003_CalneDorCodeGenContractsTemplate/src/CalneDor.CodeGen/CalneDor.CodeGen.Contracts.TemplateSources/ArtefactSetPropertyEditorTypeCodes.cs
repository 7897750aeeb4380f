/*
 * Editor type codes for set properties; TextBox equals ArtefactSetTemplatePropertyDefinition's
 * default EditorTypeCode.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
    public class ArtefactSetPropertyEditorTypeCodes
    {
        public const string TextBox = "TEXTBOX";
    }
}
