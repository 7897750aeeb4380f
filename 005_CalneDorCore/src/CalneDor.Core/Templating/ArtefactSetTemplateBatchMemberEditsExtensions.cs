/*
 * Appends each member's failures in list order, recursing through the member extension. An empty
 * list appends nothing.
 */
using System;
using System.Text;

namespace CalneDor.Core.Templating
{
    internal static class ArtefactSetTemplateBatchMemberEditsExtensions
    {
        public static void AppendValidationFailureMessages(this ArtefactSetTemplateBatchMemberEdits batchMembers, StringBuilder builder)
        {
            if (batchMembers == null) { throw new ArgumentNullException(nameof(batchMembers)); }
            if (builder == null) { throw new ArgumentNullException(nameof(builder)); }

            foreach (var batchMember in batchMembers)
            {
                batchMember.AppendValidationFailureMessages(builder);
            }
        }
    }
}
