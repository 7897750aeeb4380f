/*
 * Editor type codes for artefact properties, None and TextBox, as constant strings.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
    public class ArtefactPropertyEditorTypeCodes
    {
        public const string None = "NONE";
        public const string TextBox = "TEXTBOX";
    }
}
