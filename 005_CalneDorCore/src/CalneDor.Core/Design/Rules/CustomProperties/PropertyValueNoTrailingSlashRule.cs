/*
 * CSLA rule that rejects a string property value ending in a backslash, but only when that
 * property's validation-rules XML contains a NoTrailingSlash element. Both the value and the XML
 * are registered as inputs, so the rule reruns when either changes. Each run first deserialises
 * the rule data. If enforcement is off or the value is null or empty, it succeeds; otherwise it
 * checks the trimmed value.
 */
using System;
using System.ComponentModel.Design;
using Csla.Core;
using Csla.Rules;
using System.Xml.Serialization;
namespace CalneDor.Core.Design.Rules.CustomProperties
{
    internal class PropertyValueNoTrailingSlashRule : BusinessRuleBase, IBusinessRule
    {
        private readonly IPropertyInfo _validationRulesXMLInfo;

        public PropertyValueNoTrailingSlashRule(IPropertyInfo primaryPropertyInfo, IPropertyInfo validationRulesXMLInfo)
            : base(primaryPropertyInfo)
        {
            _validationRulesXMLInfo = validationRulesXMLInfo;
            InputProperties.Add(primaryPropertyInfo);
            // Registering the XML property as an input is what makes its value available to
            // GetInputValue in LoadRuleData.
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

            string propertyValue = context.GetInputValue<string>(PrimaryProperty);

            // If no value, then there's nothing to do.
            if (string.IsNullOrEmpty(propertyValue))
            {
                context.AddSuccessResult(false);
                return;
            }

            // Trailing whitespace is removed before the check, so "C:\Temp\ " fails. Only a
            // backslash is tested; a trailing forward slash passes.
            propertyValue = propertyValue.TrimEnd();
            if (propertyValue.EndsWith(@"\"))
            {
                context.AddErrorResult("Value must not end with a trailing backslash");
                return;
            }

            context.AddSuccessResult(false);
        }

        private NoTrailingSlashRuleData LoadRuleData(IRuleContext ruleContext)
        {
            return XMLRuleDataDeserialiser.DeserialiseRuleData<NoTrailingSlashRuleData>(ruleContext.GetInputValue<string>(_validationRulesXMLInfo));
        }

        /// <summary>
        /// All members are XmlIgnore and SkipFullDeserialisation is true, so the mere presence of a
        /// NoTrailingSlash element switches enforcement on and its content is never read.
        /// </summary>
        [XmlRoot("NoTrailingSlash")]
        private class NoTrailingSlashRuleData : IRuleData
        {
            [XmlIgnore]
            public bool MustBeEnforced { get; set; }

            [XmlIgnore]
            public bool SkipFullDeserialisation { get; private set; } = true;

            [XmlIgnore]
            public string RootElementName { get; private set; } = "NoTrailingSlash";
        }
    }
}
