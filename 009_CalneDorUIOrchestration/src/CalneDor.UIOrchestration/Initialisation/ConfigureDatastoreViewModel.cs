/*
 * Collects datastore connection details from a form and builds a SQL Server connection string from
 * them. It tests that the string can connect, and only then stores and saves it in application
 * configuration and moves on to the datastore initialisation page. SaveConfigurationAsync rebuilds
 * the string from the current property values on every call. It reports problems through
 * ErrorMessages instead of throwing.
 */
using CalneDor.Core.Configuration;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace CalneDor.UIOrchestration.Initialisation;

public class ConfigureDatastoreViewModel
{
    private readonly AppConfigurationManager _configurationManager;
    private readonly INavigator _navigator;

    [Required]
    public string ServerName { get; set; } = string.Empty;

    [Required]
    public string DatabaseName { get; set; } = string.Empty;

    public bool UseTrustedConnection { get; set; } = true;

    public string UserName { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;

    /// <summary>
    /// The CompareProperty attribute checks this value against Password and reports the given
    /// message when they differ.
    /// </summary>
    [CompareProperty(nameof(Password), ErrorMessage = "Password and Confirmation Password Must Match!")]
    public string ConfirmationPassword { get; set; } = string.Empty;

    public IList<string> ErrorMessages { get; private set; } = new List<string>();

    public ConfigureDatastoreViewModel(AppConfigurationManager configurationManager, INavigator navigator)
    {
        _configurationManager = configurationManager;
        _navigator = navigator;
    }

    public async Task SaveConfigurationAsync()
    {
        // Cleared first so messages from an earlier attempt don't stay beside the result of this
        // one.
        ErrorMessages.Clear();

        string connectionString = BuildConnectionString();

        DatastoreConnectionTestResults testResult = await DataStoreConnectionTester.CanConnectAsync(connectionString);
        // On any result other than Connectable, the specific explanation is added first and the
        // general prompt second. Configuration is left unchanged and no navigation happens.
        if (testResult != DatastoreConnectionTestResults.Connectable)
        {
            ErrorMessages.Add(testResult.ToExplanatoryMessage());
            ErrorMessages.Add("Unable to connect to the Data Store! Please check the values provided.");
            return;
        }

        // The connection string is only stored after a successful test, and it is saved before
        // navigating away.
        _configurationManager.SetConnectionString(connectionString);
        await _configurationManager.SaveChangesAsync();

        _navigator.NavigateTo("/initialisation/InitialiseDatastore");
    }

    private string BuildConnectionString()
    {
        SqlConnectionStringBuilder builder = new();
        builder.DataSource = ServerName;
        builder.InitialCatalog = DatabaseName;
        // When UseTrustedConnection is true, UserName and Password are left out of the string even
        // if the form holds values for them.
        builder.IntegratedSecurity = UseTrustedConnection;

        if (!UseTrustedConnection)
        {
            builder.UserID = UserName;
            builder.Password = Password;
        }

        // Multiple active result sets are enabled on every connection string built here.
        builder.MultipleActiveResultSets = true;

        return builder.ConnectionString;
    }
}
