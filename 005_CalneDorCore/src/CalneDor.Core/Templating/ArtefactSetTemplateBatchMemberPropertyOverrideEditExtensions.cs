/*
 * Writes a readable report of one override's validation failures into a StringBuilder supplied by
 * the caller. The list extension calls it for each item.
 */
using System;
using System.Text;

namespace CalneDor.Core.Templating
{
    internal static class ArtefactSetTemplateBatchMemberPropertyOverrideEditExtensions
    {
        public static void AppendValidationFailureMessages(this ArtefactSetTemplateBatchMemberPropertyOverrideEdit propertyOverride, StringBuilder builder)
        {
            if (propertyOverride is null) { throw new ArgumentNullException(nameof(propertyOverride)); }
            if (builder is null) { throw new ArgumentNullException(nameof(builder)); }

            // A valid override adds nothing. When IsValid is false but IsSelfValid is true,
            // nothing is written either. Only this object's own broken rules are reported, under a
            // header naming its id; for id 7 the header ends "with Id 7 is invalid."
            if (propertyOverride.IsValid) { return; }

            if (!propertyOverride.IsSelfValid)
            {
                builder.AppendLine($"The Set Artefact Template Batch Member Property Override with Id {propertyOverride.ArtefactSetTemplateBatchMemberPropertyOverrideId} is invalid.");
                foreach (var brokenRule in propertyOverride.BrokenRulesCollection)
                {
                    builder.AppendLine(brokenRule.Description);
                }

            }
        }
    }
}
