using System;
using System.Text;

namespace CalneDor.Core.Templating
{
    /// <summary>
    /// Extension methods for <see cref="ArtefactTemplateHelperEdits"/>.
    /// </summary>
    internal static class ArtefactTemplateHelperEditsExtensions
    {
        /// <summary>
        /// Appends the validation failure messages of every helper in the list to the builder.
        /// </summary>
        /// <param name="helpers">The helpers to check.</param>
        /// <param name="builder">The builder receiving the messages.</param>
        public static void AppendValidationFailureMessages(this ArtefactTemplateHelperEdits helpers, StringBuilder builder)
        {
            if (helpers == null)
            {
                throw new ArgumentNullException(nameof(helpers));
            }

            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            foreach (ArtefactTemplateHelperEdit helper in helpers)
            {
                helper.AppendValidationFailureMessages(builder);
            }
        }
    }
}
