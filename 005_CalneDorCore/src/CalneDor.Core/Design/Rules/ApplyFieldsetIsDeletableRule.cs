/*
 * CSLA business rule that derives a boolean "deletable" value from a fieldset's behaviour flags
 * and writes it to a separate output property. The constructor registers the behaviours property
 * as input and the output as affected, so the rule reruns and pushes its result whenever the
 * behaviours change.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using Csla.Core;
using Csla.Rules;
namespace CalneDor.Core.Design.Rules
{
    internal class ApplyFieldsetIsDeletableRule : BusinessRuleBase, IBusinessRule
    {
        private readonly IPropertyInfo _outputProperty;

        public ApplyFieldsetIsDeletableRule(IPropertyInfo inputPropertyInfo, IPropertyInfo outputProperty)
            : base(inputPropertyInfo)
        {
            InputProperties.Add(inputPropertyInfo);
            AffectedProperties.Add(outputProperty);

            _outputProperty = outputProperty;
        }


        public override bool IsAsync { get; protected set; }

        public void Execute(IRuleContext context)
        {
            bool isDeletable = true;

            IDictionary<IPropertyInfo, object> inputValues = context.InputPropertyValues as IDictionary<IPropertyInfo, object>;

            // PrimaryProperty is the input property passed to the base constructor, so this reads
            // the registered behaviours value.
            FieldsetBehaviours fieldsetBehaviours = (FieldsetBehaviours)inputValues[PrimaryProperty];

            // Either flag alone blocks deletion. For example, PrimaryKey|Index gives false, while
            // Index alone stays true.
            if ((fieldsetBehaviours & FieldsetBehaviours.PrimaryKey) ==
                FieldsetBehaviours.PrimaryKey)
                isDeletable = false;

            if ((fieldsetBehaviours & FieldsetBehaviours.ReadOnly) ==
                FieldsetBehaviours.ReadOnly)
                isDeletable = false;

            context.AddOutValue(_outputProperty, isDeletable);
            // Passing false for stopProcessing lets later rules for the property still run.
            context.AddSuccessResult(false);
        }
    }
}
