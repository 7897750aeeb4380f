/*
 * Tests a candidate connection string through a CSLA command and returns the repository's verdict.
 * CanConnectAsync creates the command locally holding the string, then executes it, and during
 * execution an injected IDatastoreConnectionTestRepository performs the test. An exception thrown
 * by the test itself is mapped to UnknownFailure rather than propagated; a missing repository
 * still throws.
 */
using System;
using Csla;
using Csla.Rules.CommonRules;
using Csla.Rules;
using System.ComponentModel;
using System.Threading.Tasks;
using CalneDor.Core.Configuration.DataAccess;

namespace CalneDor.Core.Configuration
{
  [global::System.Serializable()]
  public class DataStoreConnectionTester : CommandBase<DataStoreConnectionTester>
  {
    public static readonly PropertyInfo<string> _connectionStringProperty = RegisterProperty<string>(c => c.ConnectionString);
    /// <summary>
    /// The connection string is private, so it is set only through the create step and is never
    /// exposed to callers.
    /// </summary>
    private string ConnectionString
    {
      get { return ReadProperty(_connectionStringProperty); }
      set { LoadProperty(_connectionStringProperty, value); }
    }

    public static readonly PropertyInfo<DatastoreConnectionTestResults> _resultProperty = RegisterProperty<DatastoreConnectionTestResults>(c => c.Result);
    public DatastoreConnectionTestResults Result
    {
      get { return ReadProperty(_resultProperty); }
      private set { LoadProperty(_resultProperty, value); }
    }

    public static async Task<DatastoreConnectionTestResults> CanConnectAsync(string connectionString)
    {
      return (await DataPortal.ExecuteAsync(await DataPortal.CreateAsync<DataStoreConnectionTester>(connectionString))).Result;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
      // Only users in the Users role may execute the test.
      BusinessRules.AddRule(typeof(DataStoreConnectionTester), new IsInRole(AuthorizationActions.EditObject, "Users"));
    }

    [Create]
    [RunLocal]
    private void DataPortal_Create(string connectionString)
    {
      ConnectionString = connectionString;
    }

    [Execute]
    protected async Task DataPortal_ExecuteAsync([Csla.Inject] IDatastoreConnectionTestRepository repository)
    {
      if (repository == null)
      {
        throw new ArgumentNullException("repository");
      }

      try
      {
        Result = await repository.TestConnectionAsync(ConnectionString);
      }
      catch (Exception)
      {
        Result = DatastoreConnectionTestResults.UnknownFailure;
      }
    }

  }
}
