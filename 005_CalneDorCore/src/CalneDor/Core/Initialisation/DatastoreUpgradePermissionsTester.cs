/*
 * Checks, as a CSLA command object, whether a connection string carries enough rights to apply
 * upgrades. TestAsync creates the command locally, recording the connection string and the current
 * user's name. It then executes the command through the data portal, where the injected repository
 * performs the actual test. The repository's result is stored, and Success is true only for
 * SufficientPermissions.
 */
using System;
using System.Threading.Tasks;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Initialisation.DataAccess;

namespace CalneDor.Core.Initialisation
{
    [Serializable]
    public class DatastoreUpgradePermissionsTester : CommandBase<DatastoreUpgradePermissionsTester>
    {
        #region Business Properties

        /// <summary>
        /// Properties use ReadProperty and LoadProperty, which skip CSLA's per-property
        /// authorization and rule checks.
        /// </summary>
        public string ConnectionString
        {
            get => ReadProperty(_connectionStringProperty);
            set => LoadProperty(_connectionStringProperty, value);
        }

        public string ExecutedBy
        {
            get => ReadProperty(_executedByProperty);
            set => LoadProperty(_executedByProperty, value);
        }

        public UpgradePermissionTestResults UpgradePermissionTestResult
        {
            get => ReadProperty(_testResultsProperty);
            set => LoadProperty(_testResultsProperty, value);
        }

        public bool Success { get => ReadProperty(_successProperty); private set => LoadProperty(_successProperty, value); }

        #endregion

        #region Properties

        /// <summary>
        /// Registered PropertyInfo fields back the properties above, so CSLA can carry their values
        /// when the command moves through the data portal.
        /// </summary>
        private static readonly PropertyInfo<string> _connectionStringProperty = 
            RegisterProperty<string>(c => c.ConnectionString);
        private static readonly PropertyInfo<UpgradePermissionTestResults> _testResultsProperty = 
            RegisterProperty<UpgradePermissionTestResults>(c => c.UpgradePermissionTestResult);
        private static readonly PropertyInfo<string> _executedByProperty = 
            RegisterProperty<string>(c => c.ExecutedBy);
        private static readonly PropertyInfo<bool> _successProperty = RegisterProperty<bool>(c => c.Success);

        #endregion
        #region Factory Methods

        /// <summary>
        /// The value is read from the object ExecuteAsync returns, which carries the state set
        /// during execution.
        /// </summary>
        public static async Task<UpgradePermissionTestResults> TestAsync(string connectionString)
        {
            var command =
                await DataPortal.ExecuteAsync(
                    await DataPortal.CreateAsync<DatastoreUpgradePermissionsTester>(connectionString));

            return command.UpgradePermissionTestResult;
        }

        #endregion
        #region Authorisation

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            // Only principals in the Users role may execute this command; CSLA authorization
            // refuses all others.
            BusinessRules.AddRule(typeof(DatastoreUpgradePermissionsTester),
                new IsInRole(AuthorizationActions.ExecuteMethod, "Users"));
        }

        #endregion
        #region Data Access

        [Create]
        [RunLocal]
        private void DataPortal_Create(string connectionString)
        {
            ConnectionString = connectionString;
            ExecutedBy = ApplicationContext.User?.Identity?.Name;
        }


        [Execute]
        protected async Task DataPortal_ExecuteAsync([Inject] IDatastoreUpgradePermissionsTestRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // Any exception from the repository propagates out of TestAsync.
            UpgradePermissionTestResult = await repository.TestUpgradePermissionsAsync(ConnectionString);
            Success = (UpgradePermissionTestResult == UpgradePermissionTestResults.SufficientPermissions);
        }

        #endregion
    }
}
