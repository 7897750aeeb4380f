/*
 * Turns an ArtefactTemplateEdit's validation failures into readable text. The text starts with a
 * header naming the template code, then lists the template's own broken-rule descriptions, then
 * the messages from its property and helper child collections, which their own extension classes
 * produce. BuildValidationFailureMessages gives the append method a fresh builder. The append
 * method can also be called directly to gather messages from several templates into one shared
 * builder.
 */
using System;
using System.Text;

using CalneDor.Core.Templating;

namespace CalneDor.Core.Templating
{
#pragma warning disable CA1062
    public static class ArtefactTemplateEditExtensions
    {
        public static string BuildValidationFailureMessages( this ArtefactTemplateEdit template)
        {


            StringBuilder sb = new StringBuilder();
            if (template == null) { throw new ArgumentNullException(nameof(template)); }
            // A valid template yields an empty string, and an invalid one always yields at least
            // the header line, so callers can test the result for emptiness.
            if (template.IsValid) { return string.Empty; }

            AppendValidationFailureMessages(template, sb);

            return sb.ToString();
        }

        public static void AppendValidationFailureMessages(ArtefactTemplateEdit template, StringBuilder builder)
        {
            if (template == null) { throw new ArgumentNullException(nameof(template)); }
            if (builder == null) { throw new ArgumentNullException(nameof(builder)); }

            if (template.IsValid) { return; }

            builder.AppendLine(@"The Artefact Template with code '" + template.ArtefactTemplateCode + @"' is invalid.");

            // Object Level Errors
            if (!template.IsSelfValid)
            {
                // These are only the template's own rule failures; the child collections are
                // appended below whether or not this check ran.
                foreach (var errorMessage in template.BrokenRulesCollection)
                {
                    builder.AppendLine(errorMessage.Description);
                }
            }

            // Child Object Level Errors  
            ArtefactTemplatePropertyEditsExtensions.AppendValidationFailureMessages(template.ArtefactTemplateProperties, builder);
            ArtefactTemplateHelperEditsExtensions.AppendValidationFailureMessages(template.ArtefactTemplateHelpers, builder);
        }

    }
}
