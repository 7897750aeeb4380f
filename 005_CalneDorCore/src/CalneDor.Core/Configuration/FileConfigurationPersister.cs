/*
 * Stores the application configuration as indented JSON in a file under the current user's
 * application data folder. The file name comes from a template whose placeholder gets an empty
 * value in production and a dot plus the environment name elsewhere. When the file is absent,
 * reading first saves a default configuration and then reads it back from disk. Failures while
 * reading or checking for the file are logged and rethrown, while failures while saving are logged
 * and reported as false.
 */
using System;
using System.Text.Json;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Hosting;

namespace CalneDor.Core.Configuration
{
  public class FileConfigurationPersister : IConfigurationPersister
  {
    private const string _persistencePathTemplate = @"CalneDor/appconfiguration{{EnvironmentSubpath}}.json";
    private readonly ILogger _logger;
    private readonly IHostEnvironment _hostingEnvironment;

    public FileConfigurationPersister(ILogger<FileConfigurationPersister> logger, IHostEnvironment hostingEnvironment)
    {
      _logger = logger;
      _hostingEnvironment = hostingEnvironment;
    }

    public StoredConfiguration GetConfiguration()
    {
      try
      {
        var configPath = GetConfigurationPath();

        // On first run a default configuration, with a fresh client identifier, is written and
        // then read back, so the returned object matches the file.
        if (!File.Exists(configPath))
        {
          var newConfiguration = new StoredConfiguration();
          SaveConfiguration(newConfiguration);
        }

        var fileContents = File.ReadAllText(configPath);
        // Deserialize returns null for a file that contains only the JSON literal null.
        var configuration = JsonSerializer.Deserialize<StoredConfiguration>(fileContents);

        return configuration;
      }
      catch (Exception ex)
      {
        _logger.LogError(ex, "Exception during configuration retrieval!");

        throw;
      }
    }

    public bool IsConfigurationAvailable()
    {
      try
      {
        var configPath = GetConfigurationPath();

        return File.Exists(configPath);
      }
      catch (Exception ex)
      {
        _logger.LogError(ex, "Exception during configuration existence check!");

        throw;
      }
    }

    public bool SaveConfiguration(StoredConfiguration configuration)
    {
      try
      {
        var configPath = GetConfigurationPath();

        var dirName = Path.GetDirectoryName(configPath);
        // CreateDirectory also creates any missing parent folders.
        if (!Directory.Exists(dirName))
        {
          Directory.CreateDirectory(dirName);
        }

        var serializerOptions = new JsonSerializerOptions();
        serializerOptions.WriteIndented = true;

        var jsonSerialisedCode = JsonSerializer.Serialize(configuration, serializerOptions);

        File.WriteAllText(configPath, jsonSerialisedCode);
      }
      catch (Exception ex)
      {
        _logger.LogError(ex, "Exception during configuration persistence!");
        return false;
      }


      return true;
    }

    public async Task<bool> SaveConfigurationAsync(StoredConfiguration configuration)
    {
      try
      {
        var configPath = GetConfigurationPath();

        var dirName = Path.GetDirectoryName(configPath);
        if (!Directory.Exists(dirName))
        {
          Directory.CreateDirectory(dirName);
        }

        var serializerOptions = new JsonSerializerOptions();
        serializerOptions.WriteIndented = true;

        // OpenOrCreate keeps existing content, so SetLength(0) below truncates the file; without
        // it, a shorter document would leave old bytes at the end.
        var outputStream = new FileStream(configPath, FileMode.OpenOrCreate, FileAccess.Write);
        using (var configStream = outputStream)
        {
          configStream.SetLength(0L);

          await JsonSerializer.SerializeAsync(configStream, configuration, serializerOptions);

          await configStream.FlushAsync();
        }
      }
      catch (Exception ex)
      {
        _logger.LogError(ex, "Exception during configuration persistence!");

        return false;
      }

      return true;
    }

    private string GetConfigurationPath()
    {
      var envSubpath = string.Empty;

      // IsProduction compares EnvironmentName with Production, ignoring case.
      if (!_hostingEnvironment.IsProduction())
      {
        envSubpath = "." + _hostingEnvironment.EnvironmentName;
      }

      var pathValues = new System.Collections.Generic.Dictionary<string, string>(5);
      pathValues.Add("EnvironmentSubpath", envSubpath);

      var dynamicPath = Tokeniser.Replace(_persistencePathTemplate, pathValues);

      // The relative path is rooted in the current user's ApplicationData special folder.
      return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), dynamicPath);
    }
  }
}
