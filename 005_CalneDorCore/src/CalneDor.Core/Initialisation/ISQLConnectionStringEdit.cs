/*
 * SQL connection string editor that adds server, database, trusted-connection choice, user name,
 * password and password confirmation on top of BuildConnectionString.
 */
namespace CalneDor.Core.Initialisation
{
  public interface ISQLConnectionStringEdit : IConnectionStringEdit
  {
    string ServerName { get; set; }
    string DatabaseName { get; set; }
    bool UseTrustedConnection { get; set; }
    string UserName { get; set; }
    string Password { get; set; }
    string ConfirmationPassword { get; set; }
  }
}
