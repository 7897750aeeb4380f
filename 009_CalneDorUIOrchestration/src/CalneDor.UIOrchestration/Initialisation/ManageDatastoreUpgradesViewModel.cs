/*
 * Drives the datastore upgrade flow as a sequence of views. On load it asks the upgrade manager
 * whether upgrades are needed; if they are, the user confirms, enters a connection string, has its
 * permissions tested, runs the upgrades and sees the outcome. Every view change goes through
 * ChangeView, which raises OnViewChanged so the UI can redraw. While upgrades run, the manager's
 * step-completed event also raises it. Connection test messages and upgrade step results are kept
 * in two separate lists and exposed read-only. InitialiseAsync comes first, since it decides
 * whether this flow is shown at all.
 */
using System.Threading.Tasks;

using CalneDor.Core;
using CalneDor.Core.Initialisation;
using CalneDor.Core.Initialisation.DataAccess;
using System.Collections.Generic;
using System;

namespace CalneDor.UIOrchestration.Initialisation;

public class ManageDatastoreUpgradesViewModel
{
    private readonly INavigator _navigator;
    private readonly DatastoreUpgradeManager _upgradeManager;
    private readonly IDatastorePermissionsExplanation _permissionsRequirement;
    /// <summary>
    /// Holds messages from the latest permission test only, because AttemptUpgradesAsync clears it
    /// at the start.
    /// </summary>
    private readonly List<string> _connectionEditResults = new();
    /// <summary>
    /// Replaced in full with the manager's UpgradeResults each time an upgrade step completes.
    /// </summary>
    private readonly List<string> _upgradeResults = new();

    public ManageDatastoreUpgradesViewModel(INavigator navigator, DatastoreUpgradeManager upgradeManager, IDatastorePermissionsExplanation permissionsRequirement, IConnectionStringEdit connectionStringEdit)
    {
        _navigator = navigator;
        _upgradeManager = upgradeManager;
        _permissionsRequirement = permissionsRequirement;
        Model = connectionStringEdit;
    }

    public System.Action? OnViewChanged { get; set; }
    /// <summary>
    /// Loading is 0, the enum default, so IsLoaded stays false until the first ChangeView call.
    /// </summary>
    public bool IsLoaded => CurrentView != AvailableViews.Loading;
    public AvailableViews CurrentView { get; private set; }

    public IReadOnlyList<string> ConnectionEditResults => _connectionEditResults;
    public IReadOnlyList<string> UpgradeResults => _upgradeResults;

    public string EverydayPermissionsRequirement => _permissionsRequirement.GetEverydayPermissionsRequirement();
    public IConnectionStringEdit Model { get; private set; }

    public async Task InitialiseAsync()
    {
        bool upgradesRequired = await UpgradeManager_LoadUpgradeRequirementAsync();
        // When no upgrades are needed, the user returns to the datastore initialisation page,
        // which runs its checks again.
        if (!upgradesRequired)
        {
            _navigator.NavigateTo("/initialisation/InitialiseDatastore");
            return;
        }

        ChangeView(AvailableViews.ConfirmDatastoreInitialisation);
    }

    public Task InitiateUpgradeProcessAsync()
    {
        ChangeView(AvailableViews.CaptureConnectionString);
        return Task.CompletedTask;
    }

    public async Task AttemptUpgradesAsync()
    {
        _connectionEditResults.Clear();
        // The permission test uses the connection string the user entered through Model, not the
        // one stored in configuration.
        UpgradePermissionTestResults permissionTestResult = await UpgradePermissions_TestAsync(Model.BuildConnectionString());

        // Only Pass moves the flow on. The two failure results add a message and leave CurrentView
        // unchanged so the user can correct the details and try again.
        switch (permissionTestResult)
        {
            case UpgradePermissionTestResults.CannotConnect:
                _connectionEditResults.Add("The details provided do not allow connection to the data store!");
                break;

            case UpgradePermissionTestResults.InsufficientPermissions:
                _connectionEditResults.Add("The details provided do not provide sufficient permissions to upgrade the data store!");
                break;

            case UpgradePermissionTestResults.Pass:
                // The view switches to PerformUpgrades before the upgrades are awaited, so the UI
                // can show step progress while they run.
                ChangeView(AvailableViews.PerformUpgrades);

                UpgradeOutcomes upgradeResults = await UpgradeManager_AttemptUpgradesAsync(Model.BuildConnectionString());

                if (upgradeResults == UpgradeOutcomes.Successful)
                {
                    ChangeView(AvailableViews.ConfirmDatastoreUpgradeCompletion);
                }
                else
                {
                    ChangeView(AvailableViews.UpgradeFailed);
                }
                break;

            // A permission result not handled above throws instead of leaving the view silently
            // unchanged.
            default:
                throw new ArgumentException($"Logic error - Unknown permission test result: {permissionTestResult}");
        }
    }

    public Task AcceptDatastorePermissionsReminderAsync()
    {
        _navigator.NavigateTo("/initialisation/RegisterCodeGenTemplates");

        return Task.CompletedTask;
    }

    private async Task<UpgradePermissionTestResults> UpgradePermissions_TestAsync(string connectionString) => await DatastoreUpgradePermissionsTester.TestAsync(connectionString);

    private async Task<bool> UpgradeManager_LoadUpgradeRequirementAsync()
    {
        await _upgradeManager.Initialise();
        return _upgradeManager.AreUpgradesRequired;
    }

    private async Task<UpgradeOutcomes> UpgradeManager_AttemptUpgradesAsync(string connectionString)
    {
        // The step handler is attached only around this upgrade run, so manager events update this
        // view model's results while the run is in progress.
        _upgradeManager.OnUpgradeStepCompleted += UpgradeStepCompleted;

        UpgradeOutcomes upgradeResults = await _upgradeManager.PerformUpgradesAsync(connectionString);

        _upgradeManager.OnUpgradeStepCompleted -= UpgradeStepCompleted;

        return upgradeResults;
    }

    private void ChangeView(AvailableViews newMode)
    {
        CurrentView = newMode;
        OnViewChanged?.Invoke();
    }

    private void UpgradeStepCompleted(UpgradeOutcomes upgradeOutcome)
    {
        // Cleared and refilled so the list mirrors the manager's full result list rather than
        // adding this step on top of the previous copy.
        _upgradeResults.Clear();
        _upgradeResults.AddRange(_upgradeManager.UpgradeResults);
        OnViewChanged?.Invoke();
    }

    /// <summary>
    /// Loading is 0 so a new instance starts there. The later values follow the order the flow
    /// moves through.
    /// </summary>
    public enum AvailableViews : byte
    {
        Loading = 0,
        ConfirmDatastoreInitialisation,
        CaptureConnectionString,
        PerformUpgrades,
        ConfirmDatastoreUpgradeCompletion,
        UpgradeFailed,
    }
}
