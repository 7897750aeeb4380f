/*
 * Contract for testing a connection string and reporting the outcome as
 * DatastoreConnectionTestResults.
 */
using System.Threading.Tasks;

namespace CalneDor.Core.Configuration.DataAccess
{
  public interface IDatastoreConnectionTestRepository
  {
    Task<DatastoreConnectionTestResults> TestConnectionAsync(string connectionString);
  }
}
