/*
 * CSLA rule that copies the name of the field chosen by a fieldset member into an output property.
 * It climbs from the member to the root of its object graph, expects that root to be a
 * DataStructureEdit, and looks up the field by FieldId. If there is no such root, the rule
 * succeeds without writing anything. An unknown id produces an error result.
 */
using System;
using System.ComponentModel.Design;
using System.Linq;
using Csla.Core;
using Csla.Rules;
namespace CalneDor.Core.Design.Rules
{
    internal class ApplyFieldsetMemberFieldNameRule : BusinessRuleBase, IBusinessRule
    {
        private readonly IPropertyInfo _outputProperty;

        public ApplyFieldsetMemberFieldNameRule(IPropertyInfo inputPropertyInfo, IPropertyInfo outputProperty)
            : base(inputPropertyInfo)
        {
            InputProperties.Add(inputPropertyInfo);
            AffectedProperties.Add(outputProperty);

            _outputProperty = outputProperty;
        }

        public override bool IsAsync { get; protected set; }

        public void Execute(IRuleContext context)
        {
            FieldsetMemberEdit fieldsetMember = context.Target as FieldsetMemberEdit;
            if (fieldsetMember == null)
                throw new ArgumentNullException("Target");

            // The loop climbs Parent links until it reaches the topmost object. A member that is
            // not attached anywhere is its own root.
            IParent root = fieldsetMember;
            while (root.Parent != null)
                root = root.Parent;

            DataStructureEdit dataStructure = root as DataStructureEdit;
            // Covers both a root of another type and a data structure with no Fields. In either
            // case the output keeps its previous value.
            if (dataStructure?.Fields == null)
            {
                context.AddSuccessResult(false);
                return;
            }

            // If several fields share the id, the first one in the list wins.
            FieldEdit field = dataStructure.Fields.FirstOrDefault(f => f.FieldId == fieldsetMember.FieldId);
            if (field == null)
            {
                context.AddErrorResult("The selected field is not recognised");
                return;
            }

            context.AddOutValue(_outputProperty, field.FieldName);
            context.AddSuccessResult(false);
        }
    }
}
