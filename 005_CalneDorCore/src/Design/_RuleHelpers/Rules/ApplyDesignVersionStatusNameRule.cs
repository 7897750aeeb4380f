/*
 * Async rule that looks up the display name for the short design version status id in the primary
 * property and writes it to an output property, leaving that property untouched when the id is not
 * in the list.
 */
using System.Linq;
using System.Threading.Tasks;
using Csla.Core;
using Csla.Rules;

namespace CalneDor.Core.Design.Rules
{
    /// <summary>
    /// This rule finds the design version status name based on the status
    /// </summary>
    internal class ApplyDesignVersionStatusNameRule : BusinessRuleAsync
    {
        private readonly IPropertyInfo _outputProperty;
        public ApplyDesignVersionStatusNameRule(IPropertyInfo inputPropertyInfo, IPropertyInfo outputProperty)
          : base(inputPropertyInfo)
        {
            InputProperties.Add(inputPropertyInfo);
            AffectedProperties.Add(outputProperty);
            _outputProperty = outputProperty;
            RunMode = RunModes.DenyOnServerSidePortal;
        }

        /// <inheritdoc />
        protected override async Task ExecuteAsync(IRuleContext context)
        {
            var designVersionStatusId = (short)context.InputPropertyValues[PrimaryProperty];
            // The whole status list is fetched on every run and then searched by id in order, so
            // the first match wins if ids repeat.
            var designVersionStatusList = await DesignVersionStatusList.GetDesignVersionStatusListAsync();
            var designVersionStatus = designVersionStatusList
              .FirstOrDefault(s => s.DesignVersionStatusId == designVersionStatusId);

            // An unknown id still ends in success, so no broken-rule message is raised.
            if (designVersionStatus == null)
            {
                context.AddSuccessResult(false);
                return;
            }
            context.AddOutValue(_outputProperty, designVersionStatus.DesignVersionStatusName);
            context.AddSuccessResult(false);
        }
    }
}
