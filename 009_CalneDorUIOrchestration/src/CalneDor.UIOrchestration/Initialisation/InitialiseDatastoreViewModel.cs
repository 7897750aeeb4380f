/*
 * Decides where startup goes once a datastore may exist. It sets CurrentView to CheckingDatabase
 * and, if a datastore is configured, runs the database initialiser. It then navigates to the
 * configure, reconfigure, upgrade or template registration page according to the initialiser's
 * result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using CalneDor.Core;
using CalneDor.Core.Configuration;
using CalneDor.Core.Initialisation;

namespace CalneDor.UIOrchestration.Initialisation;

public class InitialiseDatastoreViewModel
{
    private readonly INavigator _navigator;
    private readonly AppConfigurationManager _configurationManager;
    private readonly DatabaseInitialiser _databaseInitialiser;
    private readonly DatastoreUpgradeManager _datastoreUpgradeManager;

    public string MainMessage { get; private set; } = string.Empty;
    public List<string> AdditionalMessages { get; } = [];

    public InitialiseDatastoreViewModel(INavigator navigator, AppConfigurationManager configurationManager, DatabaseInitialiser databaseInitialiser, DatastoreUpgradeManager datastoreUpgradeManager)
    {
        _navigator = navigator;
        _configurationManager = configurationManager;
        _databaseInitialiser = databaseInitialiser;
        _datastoreUpgradeManager = datastoreUpgradeManager;
    }

    public AvailableViews CurrentView { get; private set; }

    public async Task InitialiseAsync()
    {
        ChangeView(AvailableViews.CheckingDatabase);

        // Without stored configuration there is nothing to initialise, so the user is sent to the
        // configuration form before any database work.
        if (!_configurationManager.IsDatastoreConfigured())
        {
            _navigator.NavigateTo("/initialisation/ConfigureDatastore");
            return;
        }

        // The result is checked in order: configuration errors go to the configure page,
        // initialisation errors to the reconfigure page and required upgrades to the upgrade page.
        // Any other result falls through to template registration.
        DatastoreInitialiserResults testResult = await _databaseInitialiser.InitialiseAsync();
        if (testResult == DatastoreInitialiserResults.ErrorsConfiguringDatastore)
        {
            _navigator.NavigateTo("/initialisation/ConfigureDatastore");
            return;
        }

        if (testResult == DatastoreInitialiserResults.ErrorsInitialisingDatastore)
        {
            _navigator.NavigateTo("/initialisation/ReconfigureDatastore");
            return;
        }

        if (testResult == DatastoreInitialiserResults.DatastoreUpgradesRequired)
        {
            _navigator.NavigateTo("/initialisation/UpgradeDatastore");
            return;
        }

        _navigator.NavigateTo("/initialisation/RegisterCodeGenTemplates");
    }

    private void ChangeView(AvailableViews newMode)
    {
        CurrentView = newMode;
    }

    /// <summary>
    /// CheckingDatabase is 0, the enum default, so a new instance reports CheckingDatabase even
    /// before InitialiseAsync runs.
    /// </summary>
    public enum AvailableViews : byte
    {
        CheckingDatabase = 0,
        Standard = 0xFF,
    }
}
