/*
 * Builds a validation report for an ArtefactTemplateHelperTypeEdit. It returns an empty string
 * when the object is valid, otherwise a heading naming its code followed by one line per broken
 * rule description.
 */
using System;
using System.Text;

namespace CalneDor.Core.Templating
{
    public static class ArtefactTemplateHelperTypeEditExtensions
    {
        public static string BuildValidationFailureMessages(this ArtefactTemplateHelperTypeEdit helperType)
        {
            string errorText;

            var stringBuilder = new StringBuilder();

            if (helperType == null) { throw new ArgumentNullException(nameof(helperType)); }

            if (helperType.IsValid)
            {
                return string.Empty;
            }

            // A null code appears as empty quotes, because string concatenation treats null as
            // empty.
            stringBuilder.AppendLine("The Artefact Template Helper Type with code '" + helperType.ArtefactTemplateHelperTypeCode + "' is invalid.");

            foreach (var r in helperType.BrokenRulesCollection)
            {
                stringBuilder.AppendLine(r.Description);
            }

            errorText = stringBuilder.ToString();

            return errorText;
        }
    }
}
