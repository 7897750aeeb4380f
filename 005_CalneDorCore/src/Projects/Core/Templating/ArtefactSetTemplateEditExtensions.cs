/*
 * Extension helpers that turn the broken rules of an ArtefactSetTemplateEdit, and of its batch and
 * property collections, into text with one message per line.
 */
using System;
using System.Text;

namespace CalneDor.Core.Templating
{
  public static class ArtefactSetTemplateEditExtensions
  {
    public static string BuildValidationFailureMessages(this ArtefactSetTemplateEdit template)
    {
      StringBuilder builder = new StringBuilder();

      if (template == null)
      {
        throw new ArgumentNullException(nameof(template));
      }

      // A valid template yields an empty string, so callers can test for empty instead of checking
      // IsValid themselves.
      if (template.IsValid)
      {
        return String.Empty;
      }

      AppendValidationFailureMessages(template, builder);

      return builder.ToString();
    }

    public static void AppendValidationFailureMessages(ArtefactSetTemplateEdit template, StringBuilder builder)
    {
      if (template == null)
      {
        throw new ArgumentNullException(nameof(template));
      }

      if (builder == null)
      {
        throw new ArgumentNullException(nameof(builder));
      }

      if (template.IsValid)
      {
        return;
      }

      builder.AppendLine($"The Artefact Set Template with code '{template.ArtefactSetTemplateCode}' is invalid.");

      // The template's own broken rules are listed only when it is self-invalid. The header line
      // alone may appear when only children fail.
      if (!template.IsSelfValid)
      {
        foreach (var brokenRule in template.BrokenRulesCollection)
        {
          builder.AppendLine(brokenRule.Description);
        }
      }

      // Batch messages are appended before property messages. Each collection's own helper decides
      // what it writes.
      ArtefactSetTemplateBatchEditsExtensions.AppendValidationFailureMessages(template.Batches, builder);
      ArtefactSetTemplatePropertyEditsExtensions.AppendValidationFailureMessages(template.Properties, builder);
    }
  }
}
