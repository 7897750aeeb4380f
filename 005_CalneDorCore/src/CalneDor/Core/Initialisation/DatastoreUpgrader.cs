/*
 * Applies one upgrade to the datastore as a CSLA command and records the attempt in upgrade
 * history. PerformUpgradeAsync creates the command locally with the connection string, the upgrade
 * and the current user name, then executes it. During execution the injected repository runs the
 * upgrade and returns a DatastoreUpgradeResult. The history write follows the upgrade whatever its
 * outcome, and a failed write is reported as an extra failure message rather than as an exception.
 */
using System;
using System.Threading.Tasks;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Initialisation.DataAccess;

namespace CalneDor.Core.Initialisation
{
    /* This assumes that things like stored procedures, views and user defined functions are dropped and re-created by the
     * scripts being executed so that the end state is reached regardless of what state they are in when the upgrade
     * script is executed or run multiple times - idempotency */ 
    [Serializable]
    public class DatastoreUpgrader : CommandBase<DatastoreUpgrader>
    {
        #region Business Properties

        public string ConnectionString
        {
            get => ReadProperty(_connectionStringProperty);
            set => LoadProperty(_connectionStringProperty, value);
        }

        /// <summary>
        /// Set by the create step and passed unchanged to both the repository and the history
        /// record.
        /// </summary>
        public RequiredUpgradeInfo UpgradeToPerform
        {
            get => ReadProperty(_upgradeProperty);
            set => LoadProperty(_upgradeProperty, value);
        }

        public string ExecutedBy
        {
            get => ReadProperty(_executedByProperty);
            set => LoadProperty(_executedByProperty, value);
        }

        /// <summary>
        /// Holds the repository's result, to which a history-write warning may be added.
        /// </summary>
        public DatastoreUpgradeResult UpgradeResult { get => ReadProperty(_upgradeResultProperty); private set => LoadProperty(_upgradeResultProperty, value); }

        public bool Success { get => ReadProperty(_successProperty); private set => LoadProperty(_successProperty, value); }

        #endregion

        #region Properties

        private static readonly PropertyInfo<RequiredUpgradeInfo> _upgradeProperty = 
            RegisterProperty<RequiredUpgradeInfo>(c => c.UpgradeToPerform);
        private static readonly PropertyInfo<string> _connectionStringProperty = 
            RegisterProperty<string>(c => c.ConnectionString);
        private static readonly PropertyInfo<string> _executedByProperty = 
            RegisterProperty<string>(c => c.ExecutedBy);
        private static readonly PropertyInfo<DatastoreUpgradeResult> _upgradeResultProperty = 
            RegisterProperty<DatastoreUpgradeResult>(c => c.UpgradeResult);
        private static readonly PropertyInfo<bool> _successProperty = RegisterProperty<bool>(c => c.Success);

        #endregion
        #region Factory Methods

        public static async Task<DatastoreUpgradeResult> PerformUpgradeAsync(string connectionString, RequiredUpgradeInfo upgradeToPerform)
        {
            var command =
                await DataPortal.ExecuteAsync(
                    await DataPortal.CreateAsync<DatastoreUpgrader>(connectionString, upgradeToPerform));

            // Exceptions from the repository are not caught here, so they reach
            // DatastoreUpgradeManager, which turns them into a Failure run.
            return command.UpgradeResult;
        }

        #endregion
        #region Authorisation

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            // Execution requires the Users role.
            BusinessRules.AddRule(typeof(DatastoreUpgrader),
                new IsInRole(AuthorizationActions.ExecuteMethod, "Users"));
        }

        #endregion
        #region Data Access

        [Create]
        [RunLocal]
        private void DataPortal_Create(string connectionString, RequiredUpgradeInfo upgradeToPerform)
        {
            ConnectionString = connectionString;
            UpgradeToPerform = upgradeToPerform;
            ExecutedBy = ApplicationContext.User?.Identity?.Name;
        }


        [Execute]
        protected async Task DataPortal_ExecuteAsync([Inject] IDatastoreUpgradeRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // History must be recorded after the repository call, since the call's outcome is the
            // value that gets stored.
            UpgradeResult = await repository.PerformUpgradeAsync(ConnectionString, UpgradeToPerform);
            await RecordUpgradeHistoryAsync(ConnectionString, UpgradeToPerform, UpgradeResult);

            // Computed after the history write, which only adds failures and never changes
            // Outcome, so a successful upgrade stays successful even when its history could not be
            // saved.
            Success = (UpgradeResult.Outcome == UpgradeOutcomes.Success);
        }

        /// <summary>
        /// Catching here keeps a history failure from turning an applied upgrade into an exception.
        /// Because history then has no Success entry for the reference, RequiredUpgradeList will
        /// list this upgrade again next time.
        /// </summary>
        private async Task RecordUpgradeHistoryAsync(string connectionString, RequiredUpgradeInfo upgradeToPerform, DatastoreUpgradeResult result)
        {
            try
            {
                await UpgradeHistoryRecorder.RecordHistoryAsync(
                    connectionString, 
                    upgradeToPerform.UpgradeReference, 
                    result.Outcome);
            }
            catch (Exception ex)
            {
                var failureMessage =
                    "Warning: failed to record upgrade history.\r\n" +
                    ex.Message;
                result.Failures.Add(new DatastoreUpgradeFailure {FailureMessage = failureMessage});
            }
        }

        #endregion
    }
}
