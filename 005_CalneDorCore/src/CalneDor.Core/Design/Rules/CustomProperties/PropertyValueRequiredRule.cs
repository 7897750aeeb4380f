/*
 * CSLA rule that makes a string property required only when that property's validation-rules XML
 * contains a Required element. The value and the XML are both inputs, so changing either reruns
 * the rule. The rule data is deserialised on every run. When enforcement is off the rule succeeds;
 * otherwise a null or empty value gives the error "Value is required".
 */
using System;
using System.ComponentModel.Design;
using Csla.Core;
using Csla.Rules;
using System.Xml.Serialization;
namespace CalneDor.Core.Design.Rules.CustomProperties
{
    internal class PropertyValueRequiredRule : BusinessRuleBase, IBusinessRule
    {
        private readonly IPropertyInfo _validationRulesXMLInfo;

        public PropertyValueRequiredRule(IPropertyInfo primaryPropertyInfo, IPropertyInfo validationRulesXMLInfo)
            : base(primaryPropertyInfo)
        {
            _validationRulesXMLInfo = validationRulesXMLInfo;
            InputProperties.Add(primaryPropertyInfo);
            InputProperties.Add(validationRulesXMLInfo);
        }

        public override bool IsAsync { get; protected set; }

        public void Execute(IRuleContext context)
        {
            if (!LoadRuleData(context).MustBeEnforced)
            {
                context.AddSuccessResult(false);
                return;
            }

            // IsNullOrEmpty is used, so a whitespace-only value such as " " counts as present and
            // passes.
            if (String.IsNullOrEmpty(context.GetInputValue<string>(PrimaryProperty)))
                context.AddErrorResult("Value is required");
            else
                context.AddSuccessResult(false);
        }

        private RequiredRuleData LoadRuleData(IRuleContext ruleContext)
        {
            return XMLRuleDataDeserialiser.DeserialiseRuleData<RequiredRuleData>(ruleContext.GetInputValue<string>(_validationRulesXMLInfo));
        }

        /// <summary>
        /// The element name in RootElementName must match this XmlRoot name, because the
        /// deserialiser searches for the element by that name.
        /// </summary>
        [XmlRoot("Required")]
        private class RequiredRuleData : IRuleData
        {
            [XmlIgnore]
            public bool MustBeEnforced { get; set; }

            [XmlIgnore]
            public bool SkipFullDeserialisation { get; private set; } = true;

            [XmlIgnore]
            public string RootElementName { get; private set; } = "Required";
        }
    }
}
