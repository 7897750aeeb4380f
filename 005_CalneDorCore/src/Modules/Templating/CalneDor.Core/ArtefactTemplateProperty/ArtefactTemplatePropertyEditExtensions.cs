/*
 * Appends a heading naming the property and one line per broken rule to the caller's StringBuilder
 * when that property fails its own validation rules.
 */
using System;
using System.Text;
using CalneDor.Core.Templating.DataAccess;
using CalneDor.Validation.Core;

namespace CalneDor.Core.Templating
{
    internal static class ArtefactTemplatePropertyEditExtensions
    {
        public static void AppendValidationFailureMessages(this ArtefactTemplatePropertyEdit property, StringBuilder builder)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            if (property.IsValid)
            {
                return;
            }
            // IsValid also covers child objects in CSLA, so when only children are invalid this
            // branch is skipped and nothing is appended.
            if (!property.IsSelfValid)
            {
                builder.AppendLine($"The Artefact Template Property with Name '{property.PropertyName}' is invalid.");
                foreach(var item in property.BrokenRulesCollection)
                {
                   builder.AppendLine(item.Description);
                }
            }
        }
    }
}
