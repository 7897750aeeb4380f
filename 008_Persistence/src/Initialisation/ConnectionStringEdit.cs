/*
 * Holds SQL Server connection details entered by a user and turns them into a connection string.
 * Server and database are required. With a trusted connection the user name and password are left
 * out of the string; otherwise they are included as SQL login credentials. Multiple active result
 * sets are always enabled.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel.DataAnnotations;
using CalneDor.Core.Initialisation;

namespace CalneDor.Persistence.MSSQL.DataAccess.Initialisation
{
    [Serializable]
    public class ConnectionStringEdit : ISQLConnectionStringEdit
    {
        [Required]
        public string ServerName { get; set; } = string.Empty;

        [Required]
        public string DatabaseName { get; set; } = string.Empty;

        public bool UseTrustedConnection { get; set; } = true;

        public string UserName { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        [CompareProperty(nameof(Password), ErrorMessage = "Password and Confirmation Password Must Match!")]
        public string ConfirmationPassword { get; set; } = string.Empty;

        public string BuildConnectionString()
        {
            var stringBuilder = new SqlConnectionStringBuilder();
            stringBuilder.DataSource = ServerName;
            stringBuilder.InitialCatalog = DatabaseName;
            stringBuilder.IntegratedSecurity = UseTrustedConnection;
            // UserName and Password are ignored while UseTrustedConnection is true, which is the
            // default.
            if (!UseTrustedConnection)
            {
                stringBuilder.UserID = UserName;
                stringBuilder.Password = Password;
            }
            stringBuilder.MultipleActiveResultSets = true;
            return stringBuilder.ConnectionString;
        }
    }
}
