/*
 * Shown when datastore initialisation fails. It retests the connection string already held in
 * configuration and returns to initialisation if that string now connects. Otherwise it shows why
 * the test failed and offers a route to the configuration form.
 */
using CalneDor.Core.Configuration;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace CalneDor.UIOrchestration.Initialisation;

public class ReconfigureDatastoreViewModel
{
    private readonly INavigator _navigator;
    private readonly AppConfigurationManager _appConfigurationManager;

    public IList<string> ErrorMessages { get; private set; } = new List<string>();

    public ReconfigureDatastoreViewModel(INavigator navigator, AppConfigurationManager appConfigurationManager)
    {
        _navigator = navigator;
        _appConfigurationManager = appConfigurationManager;
    }

    public async Task InitialiseAsync()
    {
        // Try connection string within application configuration...
        DatastoreConnectionTestResults testResult = await DataStoreConnectionTester.CanConnectAsync(_appConfigurationManager.GetConnectionString("CalneDor"));
        // A Connectable result means the earlier problem no longer applies, so initialisation is
        // retried without asking the user to change anything.
        if (testResult == DatastoreConnectionTestResults.Connectable)
        {
            _navigator.NavigateTo("/initialisation/InitialiseDatastore");
            return;
        }
        
        // Messages are only touched on failure. The list is cleared first so only the latest
        // explanation is shown.
        ErrorMessages.Clear();
        ErrorMessages.Add(testResult.ToExplanatoryMessage());
    }

    /// <summary>
    /// Reconfiguration reuses the same form as first-time configuration.
    /// </summary>
    public Task StartReconfigurationAsync()
    {
        _navigator.NavigateTo("/initialisation/ConfigureDatastore");

        return Task.CompletedTask;
    }
}
