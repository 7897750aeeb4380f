/*
 * Contract for building a connection string from the values the implementation holds.
 */
namespace CalneDor.Core.Initialisation
{
  public interface IConnectionStringEdit
  {
    string BuildConnectionString();
  }
}
