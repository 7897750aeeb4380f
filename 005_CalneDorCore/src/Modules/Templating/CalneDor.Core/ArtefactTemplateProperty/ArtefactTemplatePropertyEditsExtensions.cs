/*
 * Gathers the validation failure messages of every item in the list into one StringBuilder, in
 * list order, by calling the per-item extension.
 */
using System;
using System.Text;
using CalneDor.Core.Templating.DataAccess;
using CalneDor.Validation.Core;

namespace CalneDor.Core.Templating
{
    internal static class ArtefactTemplatePropertyEditsExtensions
    {
        public static void AppendValidationFailureMessages(this ArtefactTemplatePropertyEdits properties, StringBuilder builder)
        {
            if (properties == null)
            {
                throw new ArgumentNullException(nameof(properties));
            }
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            foreach (var item in properties)
            {
                // Valid items append nothing, so an empty or fully valid list leaves the builder
                // unchanged.
                item.AppendValidationFailureMessages(builder);
            }
        }
    }
}
