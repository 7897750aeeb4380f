/*
 * CSLA rule that turns a fieldset's behaviour flags into a readable purpose label and writes it to
 * a separate output property. Labels are appended in a fixed order, Primary Key, Index, Read-only,
 * joined by ", ". The label "General" is used only when none of these flags is set. For example,
 * PrimaryKey|ReadOnly yields "Primary Key, Read-only", and Index alone yields "Index".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Text;
using Csla.Core;
using Csla.Rules;
namespace CalneDor.Core.Design.Rules
{
    internal class ApplyFieldsetPurposeRule : BusinessRuleBase, IBusinessRule
    {
        private readonly IPropertyInfo _outputProperty;

        public ApplyFieldsetPurposeRule(IPropertyInfo inputPropertyInfo, IPropertyInfo outputProperty)
            : base(inputPropertyInfo)
        {
            InputProperties.Add(inputPropertyInfo);
            AffectedProperties.Add(outputProperty);

            _outputProperty = outputProperty;
        }


        public override bool IsAsync { get; protected set; }

        public void Execute(IRuleContext context)
        {
            StringBuilder purpose = new StringBuilder();

            IDictionary<IPropertyInfo, object> inputValues = context.InputPropertyValues as IDictionary<IPropertyInfo, object>;

            FieldsetBehaviours fieldsetBehaviours = (FieldsetBehaviours)inputValues[PrimaryProperty];

            if ((fieldsetBehaviours & FieldsetBehaviours.PrimaryKey) ==
                FieldsetBehaviours.PrimaryKey)
                purpose.Append("Primary Key");

            if ((fieldsetBehaviours & FieldsetBehaviours.Index) ==
                FieldsetBehaviours.Index)
            {
                // The separator is added only after an earlier label, so the text never starts
                // with a comma.
                if (purpose.Length > 0) purpose.Append(", ");
                purpose.Append("Index");
            }

            if ((fieldsetBehaviours & FieldsetBehaviours.ReadOnly) ==
                FieldsetBehaviours.ReadOnly)
            {
                if (purpose.Length > 0) purpose.Append(", ");
                purpose.Append("Read-only");
            }

            // Other flag values outside these three do not appear in the text; they also lead to
            // "General" when none of the three is set.
            if (purpose.Length < 1)
                purpose.Append("General");

            context.AddOutValue(_outputProperty, purpose.ToString());
            context.AddSuccessResult(false);
        }
    }
}
