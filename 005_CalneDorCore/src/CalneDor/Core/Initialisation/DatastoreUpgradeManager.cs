/*
 * Applies outstanding datastore upgrades in order and keeps a readable log of how each went.
 * Initialise must run first to fetch the required upgrade list. PerformUpgradesAsync then runs
 * each upgrade through DatastoreUpgrader and stops at the first one that does not succeed. Each
 * step's outcome is appended to UpgradeResults, written to the logger and raised through
 * OnUpgradeStepCompleted, so a caller can show progress while the loop runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Csla.Core;
using Microsoft.Extensions.Logging;

namespace CalneDor.Core.Initialisation
{
    [Serializable]
    public class DatastoreUpgradeManager
    {
        private readonly ILogger<DatastoreUpgradeManager> _logger;
        /// <summary>
        /// Null until Initialise completes; PerformUpgradesAsync uses null to detect that
        /// Initialise was never called.
        /// </summary>
        private RequiredUpgradeList _requiredUpgrades;
        /// <summary>
        /// Every run appends to this list and nothing clears it, so a second run adds its lines
        /// after the first run's.
        /// </summary>
        private List<string> _upgradeResults = new List<string>();

        public DatastoreUpgradeManager(ILogger<DatastoreUpgradeManager> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Called once per successful step, and once with Failure when a step fails or an exception
        /// ends the run.
        /// </summary>
        public Action<UpgradeOutcomes> OnUpgradeStepCompleted { get; set; }

        public bool AreUpgradesRequired { get; private set; }

        public IReadOnlyList<string> UpgradeResults => _upgradeResults;

        public async Task Initialise()
        {
            _requiredUpgrades = await RequiredUpgradeList.GetRequiredUpgradeListAsync();

            // An empty list means the datastore is current.
            AreUpgradesRequired = _requiredUpgrades.Count > 0;
        }

        public async Task<UpgradeOutcomes> PerformUpgradesAsync(string connectionString)
        {
            int stepNumber = 0;
            UpgradeOutcomes result = UpgradeOutcomes.Success;

            // These checks sit outside the try block, so their exceptions reach the caller rather
            // than being turned into a Failure outcome.
            if (_requiredUpgrades == null)
            {
                throw new InvalidOperationException("You must initialise the class before use!");
            }

            if (string.IsNullOrWhiteSpace(connectionString))
            {
                throw new ArgumentException("An upgrade connection string must be provided!", nameof(connectionString));
            }

            try
            {
                // Upgrades run in the list's Sequence order. Example: with three upgrades where
                // the second fails, the results are Step 0 - Success!, then Step 1 - FAILED!
                // followed by its failure messages, and the third upgrade is never attempted.
                foreach (var upgradeToPerform in _requiredUpgrades)
                {
                    var upgradeResult =
                        await DatastoreUpgrader.PerformUpgradeAsync(connectionString, upgradeToPerform);

                    if (upgradeResult.Outcome != UpgradeOutcomes.Success)
                    {
                        LogUpgradeFailure(upgradeToPerform, stepNumber, upgradeResult);

                        result = UpgradeOutcomes.Failure;
                        break;
                    }

                    LogUpgradeSuccess(upgradeToPerform, stepNumber);
                    // Steps are numbered from zero.
                    stepNumber += 1;
                }
                // An empty list returns Success without running anything.
                return result;
            }
            catch (Exception ex)
            {
                // Any exception while running a step ends the run with Failure, and the full
                // exception text goes into UpgradeResults.
                _logger.LogError(
                    ex, 
                    "Exception encountered during datastore upgrade!");

                _upgradeResults.Add($"Exception encountered during datastore upgrade!\r\n{ex.ToString()}");
                _upgradeResults.Add($"The application cannot be used until the datastore upgrades have been completed");
                OnUpgradeStepCompleted?.Invoke(UpgradeOutcomes.Failure);

                return UpgradeOutcomes.Failure;
            }
        }

        private void LogUpgradeSuccess(RequiredUpgradeInfo upgradeAttempted, int stepNumber)
        {
            _upgradeResults.Add($"Step {stepNumber} - Success!");
            _logger.LogInformation(
                "Datastore upgrade successfully applied. Upgrade reference " + upgradeAttempted.UpgradeReference);
            OnUpgradeStepCompleted?.Invoke(UpgradeOutcomes.Success);
        }

        private void LogUpgradeFailure(RequiredUpgradeInfo upgradeAttempted, int stepNumber, DatastoreUpgradeResult stepResult)
        {
            _upgradeResults.Add($"Step {stepNumber} - FAILED!");
            _logger.LogWarning(
                "Datastore upgrade failure! Upgrade reference " + upgradeAttempted.UpgradeReference);
            foreach (var failure in stepResult.Failures)
            {
                _upgradeResults.Add(failure.FailureMessage);
                _logger.LogWarning(failure.FailureMessage);
            }

            OnUpgradeStepCompleted?.Invoke(UpgradeOutcomes.Failure);
        }
    }
}
