/*
 * Collects validation messages for every override in a list into one StringBuilder by calling the
 * single-item extension on each, in list order. Valid items add nothing, and an empty list leaves
 * the builder unchanged.
 */
using System;
using System.Text;

namespace CalneDor.Core.Templating
{
    internal static class ArtefactSetTemplateBatchMemberPropertyOverrideEditsExtensions
    {
        public static void AppendValidationFailureMessages(this ArtefactSetTemplateBatchMemberPropertyOverrideEdits propertyOverrides, StringBuilder builder)
        {
            if (propertyOverrides is null) { throw new ArgumentNullException(nameof(propertyOverrides)); }
            if (builder is null) { throw new ArgumentNullException(nameof(builder)); }

            foreach (var propertyOverride in propertyOverrides)
            {
                propertyOverride.AppendValidationFailureMessages(builder);
            }
        }
    }
}
