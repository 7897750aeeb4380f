/*
 * Contract for checking for, reading and saving StoredConfiguration. Saving is offered both
 * synchronously and asynchronously, and each form returns a bool.
 */
using System.Threading.Tasks;

namespace CalneDor.Core.Configuration
{
  public interface IConfigurationPersister
  {
    bool IsConfigurationAvailable();
    StoredConfiguration GetConfiguration();
    bool SaveConfiguration(StoredConfiguration configuration);
    Task<bool> SaveConfigurationAsync(StoredConfiguration configuration);
  }
}
