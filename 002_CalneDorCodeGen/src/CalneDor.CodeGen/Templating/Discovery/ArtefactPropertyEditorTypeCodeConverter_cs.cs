/*
 * Converts between the upper-case text codes "TEXTBOX" and "NONE" and the
 * ArtefactPropertyEditorTypes values, in both directions, so a value survives a round trip through
 * its code. Any other code or enum value throws ArgumentOutOfRangeException rather than falling
 * back to a default.
 */
using System;

using CalneDor.Core;

namespace CalneDor.CodeGen.Templating.Discovery
{
    internal static class ArtefactPropertyEditorTypeCodeConverter
    {
        public static ArtefactPropertyEditorTypes ToArtefactPropertyEditorType(string artefactPropertyEditorTypeCode)
        {
            // The match is exact and case-sensitive, so "textbox", a padded code or null all reach
            // the default branch and throw.
            switch(artefactPropertyEditorTypeCode)
            {
                case "TEXTBOX":
                    return ArtefactPropertyEditorTypes.TextBox;

                case "NONE":
                    return ArtefactPropertyEditorTypes.None;

                default:
                    // Logic error; this should never happen
                    throw new ArgumentOutOfRangeException("Logic error; unknown artefact property editor type code provided!");
            }
        }

        /// <summary>
        /// This must stay the mirror of ToArtefactPropertyEditorType: a new enum member needs a
        /// case in both switches.
        /// </summary>
        public static string FromArtefactPropertyEditorType(ArtefactPropertyEditorTypes artefactPropertyEditorType)
        {
            switch (artefactPropertyEditorType)
            {
                case ArtefactPropertyEditorTypes.None:
                    return "NONE";

                case ArtefactPropertyEditorTypes.TextBox:
                    return "TEXTBOX";

                default:
                    // Logic error; this should never happen
                    throw new ArgumentOutOfRangeException("Logic error; unknown artefact property editor type provided!");
            }
        }
    }
}
