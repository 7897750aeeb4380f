/*
 * Business rule that copies the naming template of the field a fieldset member refers to into an
 * output property of that member. It climbs from the member to the topmost parent, which has to be
 * a DataStructureTemplateEdit, and looks the field up in its FieldTemplates by FieldTemplateId.
 */
using System;
using System.Linq;
using Csla.Core;
using Csla.Rules;

namespace CalneDor.Core.Templating.DataStructures.Rules
{
    internal class ApplyFieldsetMemberTemplateFieldNameRule : BusinessRuleBase, IBusinessRule
    {
        private readonly IPropertyInfo _outputProperty;

        /// <summary>
        /// The input property triggers the rule; listing the output as affected makes CSLA report
        /// its change when the out value is applied.
        /// </summary>
        public ApplyFieldsetMemberTemplateFieldNameRule(IPropertyInfo inputPropertyInfo, IPropertyInfo outputProperty) : base(inputPropertyInfo)
        {
            InputProperties.Add(inputPropertyInfo);
            AffectedProperties.Add(outputProperty);
            _outputProperty = outputProperty;
        }

        public override bool IsAsync { get; protected set; }

        /// <summary>
        /// Declared with new, so it is reached through the IBusinessRule interface this class
        /// reimplements.
        /// </summary>
        public new void Execute(IRuleContext context)
        {
            if (!(context.Target is FieldsetMemberTemplateEdit fieldsetMemberTemplate))
            {
                throw new ArgumentNullException(nameof(Csla.Rules.IRuleContext.Target));
            }

            // Walking to the root lets the lookup work however deeply the member is nested.
            var grandparent = fieldsetMemberTemplate as IParent;
            while (grandparent.Parent != null)
            {
                grandparent = grandparent.Parent;
            }

            // A member not yet attached to a data structure passes without its output being set.
            if (!(grandparent is DataStructureTemplateEdit DataStructureTemplate) || DataStructureTemplate.FieldTemplates == null)
            {
                context.AddSuccessResult(false);
                return;
            }

            var fieldTemplate = DataStructureTemplate.FieldTemplates.FirstOrDefault(f => f.FieldTemplateId == fieldsetMemberTemplate.FieldTemplateId);

            if (fieldTemplate == null)
            {
                context.AddErrorResult("The selected field is not recognised");
                return;
            }

            // CSLA sets the output property from this value once the rule finishes.
            context.AddOutValue(_outputProperty, fieldTemplate.FieldNamingTemplate);

            context.AddSuccessResult(false);
        }
    }
}
