using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Scriban.Support
{
    /// <summary>
    /// Short names for the codes that template definitions use.
    /// </summary>
    public static class GlobalSupport
    {
        public static class LanguageCodes
        {
            public const string CSHARP = CommonLanguageCodes.CSharp;
        }

        public static class EditorTypeCodes
        {
            public const string TEXTBOX = ArtefactPropertyEditorTypeCodes.TextBox;
        }
    }
}
