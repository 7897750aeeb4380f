using System;
using System.ComponentModel;
using System.Text;
using Csla;
using Csla.Rules;

namespace CalneDor.Core.Templating
{
    /// <inheritdoc />
    /// <summary>
    /// Artefact Template Helper Edit (editable child object).<br/>
    /// This is a generated base class of <see cref="ArtefactTemplateHelperEdit"/> business object.
    /// </summary>
    /// <remarks>
    /// Property limitations and validation should be specified in AddBusinessRules or in the set actions of the properties themselves.
    /// </remarks>
    public partial class ArtefactTemplateHelperEdit
    {
        #region Business Rules

        /// <summary>
        /// Adds the business rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }

        /// <summary>
        /// Adds the object authorization rules.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
        }

        #endregion Business Rules
    }

    /// <summary>
    /// Extension methods for <see cref="ArtefactTemplateHelperEdit"/>.
    /// </summary>
    internal static class ArtefactTemplateHelperEditExtensions
    {
        /// <summary>
        /// Appends the validation failure messages of the helper to the builder.
        /// </summary>
        /// <param name="helper">The helper to check.</param>
        /// <param name="builder">The builder receiving the messages.</param>
        public static void AppendValidationFailureMessages(this ArtefactTemplateHelperEdit helper, StringBuilder builder)
        {
            if (helper == null)
            {
                throw new ArgumentNullException(nameof(helper));
            }

            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            if (helper.IsValid)
            {
                return;
            }

            if (!helper.IsSelfValid)
            {
                builder.AppendLine(string.Format("The Artefact Template Helper with Id {0} is invalid.", helper.ArtefactTemplateHelperId));
                foreach (BrokenRule rule in helper.BrokenRulesCollection)
                {
                    builder.AppendLine(rule.Description);
                }
            }
        }
    }
}
