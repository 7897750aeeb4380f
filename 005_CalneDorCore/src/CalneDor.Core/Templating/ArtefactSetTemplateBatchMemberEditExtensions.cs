/*
 * Writes readable validation failures for a member and its whole subtree into a StringBuilder. It
 * recurses through the list extension for nested members and calls a matching extension for the
 * overrides.
 */
using System;
using System.Text;

namespace CalneDor.Core.Templating
{
    internal static class ArtefactSetTemplateBatchMemberEditExtensions
    {
        public static void AppendValidationFailureMessages(this ArtefactSetTemplateBatchMemberEdit batchMember, StringBuilder builder)
        {
            if (batchMember == null) { throw new ArgumentNullException(nameof(batchMember)); }
            if (builder == null) { throw new ArgumentNullException(nameof(builder)); }

            // In CSLA, IsValid also covers child objects, so a member whose subtree is fully valid
            // adds nothing.
            if (batchMember.IsValid)
            {
                return;
            }

            // Lists only this member's own broken rules, headed by its code; children report their
            // own below.
            if(!batchMember.IsSelfValid)
            {
                builder.AppendLine($"The Set Artefact Template Batch Member with code '{batchMember.ArtefactSetTemplateBatchMemberCode}' is invalid.");

                foreach (var brokenRule in batchMember.BrokenRulesCollection)
                {
                    builder.AppendLine(brokenRule.Description);
                }
            }

            // Runs even when this member is self-valid, since the invalid part may be further down
            // the tree.
            batchMember.BatchMembers.AppendValidationFailureMessages(builder);
            batchMember.PropertyOverrides.AppendValidationFailureMessages(builder);
        }
    }
}
