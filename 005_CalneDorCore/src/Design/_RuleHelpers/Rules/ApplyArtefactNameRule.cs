/*
 * Async rule that copies the name of the artefact whose id is in the primary property into a
 * separate output property, skipping ids below 1.
 */
using System;
using System.Threading.Tasks;
using Csla.Core;
using Csla.Rules;

namespace CalneDor.Core.Design.Rules
{
    /// <summary>
    /// This rule finds the artefact name based on the Artefact ID
    /// </summary>
    internal class ApplyArtefactNameRule : BusinessRuleAsync
    {
        private readonly IPropertyInfo _outputProperty;
        public ApplyArtefactNameRule(IPropertyInfo inputPropertyInfo, IPropertyInfo outputProperty)
          : base(inputPropertyInfo)
        {
            InputProperties.Add(inputPropertyInfo);
            AffectedProperties.Add(outputProperty);
            _outputProperty = outputProperty;
            // Keeps the rule from running inside the server-side data portal, so the artefact
            // lookup is not done there.
            RunMode = RunModes.DenyOnServerSidePortal;
        }

        /// <inheritdoc />
        protected override async Task ExecuteAsync(IRuleContext context)
        {
            var artefactId = (int)context.InputPropertyValues[PrimaryProperty];
            // An id of 0 or less counts as unset: the rule ends in success without fetching and
            // leaves the output unchanged.
            if (artefactId < 1)
            {
                context.AddSuccessResult(false);
                return;
            }
            var artefact = await ArtefactEdit.GetArtefactAsync(artefactId);

            context.AddOutValue(_outputProperty, artefact.ArtefactName);
            // Passing false lets later rules for the property still run.
            context.AddSuccessResult(false);
        }
    }
}
