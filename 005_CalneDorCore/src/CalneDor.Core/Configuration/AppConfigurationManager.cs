/*
 * Holds the application's stored configuration in memory after loading it once from an
 * IConfigurationPersister. Initialise must run before the query and setter methods, which throw
 * InvalidOperationException until then; GetClientIdentifier, RecordIntroductionCompletionAsync and
 * SaveChangesAsync do not make that check. SetConnectionString changes only the in-memory copy
 * until SaveChangesAsync writes it back.
 */
using System;
using System.Threading.Tasks;


namespace CalneDor.Core.Configuration
{
  public class AppConfigurationManager
  {
    private readonly IConfigurationPersister _configurationPersister;
    private StoredConfiguration? _configuration;

    public AppConfigurationManager(IConfigurationPersister configurationPersister)
    {
      _configurationPersister = configurationPersister;
    }

    public void Initialise()
    {
      LoadConfiguration();
    }

    public bool IsDatastoreConfigured()
    {
      if (_configuration == null)
      {
        throw new InvalidOperationException("Configuration has not been initialised!");
      }

      // A connection string that is empty or only whitespace counts as not configured.
      return !String.IsNullOrWhiteSpace(_configuration.ConnectionString);
    }

    public string GetConnectionString(string databaseName)
    {
      if (_configuration == null)
      {
        throw new InvalidOperationException("Configuration has not been initialised!");
      }

      return _configuration.ConnectionString;
    }

    public void SetConnectionString(string connectionString)
    {
      if (_configuration == null)
      {
        throw new InvalidOperationException("Configuration has not been initialised!");
      }

      _configuration.ConnectionString = connectionString;
    }

    public Guid GetClientIdentifier()
    {
      return _configuration!.ClientIdentifier;
    }

    public bool HasSeenIntroduction()
    {
      if (_configuration == null)
      {
        throw new InvalidOperationException("Configuration has not been initialised!");
      }

      return _configuration.HasSeenIntroduction;
    }

    public async Task RecordIntroductionCompletionAsync()
    {
      // The flag is set in memory first, so it reads true for the rest of the session even if the
      // save returns false.
      _configuration!.HasSeenIntroduction = true;

      await SaveChangesAsync();
    }

    public async Task SaveChangesAsync()
    {
      await _configurationPersister.SaveConfigurationAsync(_configuration!);
    }

    private void LoadConfiguration()
    {
      // Repeat calls keep the configuration already loaded, so Initialise does not pick up later
      // changes to the stored copy.
      if (_configuration != null)
      {
        return;
      }

      _configuration = _configurationPersister.GetConfiguration();
    }
  }
}
