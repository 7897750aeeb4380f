/*
 * Builds a text report of why an ArtefactTemplateCategoryEdit fails validation: one header line
 * naming the category code, then one line per broken rule description.
 */
using System;
using System.Text;

namespace CalneDor.Core.Templating
{
  public static class ArtefactTemplateCategoryEditExtensions
  {
    public static string BuildValidationFailureMessages(this ArtefactTemplateCategoryEdit category)
    {
      StringBuilder messageBuilder = new StringBuilder();

      if (category == null)
        throw new ArgumentNullException(nameof(category));

      // A valid category yields an empty string, so callers can test the result for length.
      if (category.IsValid)
        return string.Empty;

      AppendValidationFailureMessages(category, messageBuilder);

      return messageBuilder.ToString();
    }

    public static void AppendValidationFailureMessages(ArtefactTemplateCategoryEdit category, StringBuilder builder)
    {
      if (category == null)
        throw new ArgumentNullException(nameof(category));

      if (builder == null)
        throw new ArgumentNullException(nameof(builder));

      if (category.IsValid)
        return;

      builder.AppendLine($"The Artefact Template Category with code '{category.ArtefactTemplateCategoryCode}' is invalid.");
      // Rule lines are added only when the object's own rules are broken; if only child objects
      // are invalid, just the header is written.
      if (!category.IsSelfValid)
      {
        foreach (var brokenRule in category.BrokenRulesCollection)
        {
          builder.AppendLine($"{brokenRule.Description}");
        }
      }
    }
  }
}
