/*
 * Turns a category's validation state into readable text: a header naming the category by its
 * code, then each of its own broken rule descriptions on its own line. The extension method
 * returns an empty string for a valid category, while the static method appends to a builder the
 * caller supplies.
 */
using System;
using System.Text;

namespace CalneDor.Core.Templating
{
    public static class ArtefactSetTemplateCategoryEditExtensions
    {
        public static string BuildValidationFailureMessages(this ArtefactSetTemplateCategoryEdit category)
        {
            var builder = new StringBuilder();
            if (category is null) { throw new ArgumentNullException(nameof(category)); }

            // A valid category yields an empty string, not null, so callers can test the result
            // with a length check.
            if (category.IsValid) { return string.Empty; }

            AppendValidationFailureMessages(category, builder);

            return builder.ToString();
        }

        public static void AppendValidationFailureMessages(ArtefactSetTemplateCategoryEdit category, StringBuilder builder)
        {
            if (category is null) { throw new ArgumentNullException(nameof(category)); }
            if (builder is null) { throw new ArgumentNullException(nameof(builder)); }

            if (category.IsValid) { return; }

            // The header is written whenever IsValid is false, which also covers invalid child
            // objects. When only children fail, the header is the whole output.
            builder.AppendLine($"The Artefact Set Template Category with code '{category.ArtefactSetTemplateCategoryCode}' is invalid.");
            
            if (!category.IsSelfValid)
            {
                // Every entry in the collection is listed, whatever its severity.
                foreach (var brokenRule in category.BrokenRulesCollection)
                {
                    builder.AppendLine(brokenRule.Description);
                }
            }
        }
    }
}
