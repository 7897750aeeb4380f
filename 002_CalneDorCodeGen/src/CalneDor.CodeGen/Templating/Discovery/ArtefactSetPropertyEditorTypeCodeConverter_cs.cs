/*
 * Converts between the text code "TEXTBOX" and ArtefactSetPropertyEditorTypes.TextBox in both
 * directions, the only pairing either switch accepts. Every other code or enum value throws
 * ArgumentOutOfRangeException, so a new editor type needs a case added to both methods.
 */
using System;

using CalneDor.Core;

namespace CalneDor.CodeGen.Templating.Discovery
{
    internal static class ArtefactSetPropertyEditorTypeCodeConverter
    {
        public static ArtefactSetPropertyEditorTypes ToArtefactSetPropertyEditorType(string artefactSetPropertyEditorTypeCode)
        {
            // Comparison is exact and case-sensitive; null, "NONE" or lower-case input throws.
            switch(artefactSetPropertyEditorTypeCode)
            {
                case "TEXTBOX":
                    return ArtefactSetPropertyEditorTypes.TextBox;

                default:
                    // Logic error; this should never happen
                    throw new ArgumentOutOfRangeException("Logic error; unknown artefact property editor type code provided!");
            }
        }

        public static string FromArtefactSetPropertyEditorType(ArtefactSetPropertyEditorTypes artefactSetPropertyEditorType)
        {
            switch (artefactSetPropertyEditorType)
            {
                case ArtefactSetPropertyEditorTypes.TextBox:
                    return "TEXTBOX";

                default:
                    // Logic error; this should never happen
                    throw new ArgumentOutOfRangeException("Logic error; unknown artefact set property editor type provided!");
            }
        }
    }
}
