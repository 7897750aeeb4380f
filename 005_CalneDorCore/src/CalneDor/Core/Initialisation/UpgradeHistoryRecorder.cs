/*
 * Writes one upgrade history record as a CSLA command. RecordHistoryAsync creates the command
 * locally with the connection string, upgrade reference, outcome and current user name, then
 * executes it. During execution a DTO is built from those values and passed to the injected
 * history repository. RequiredUpgradeList later reads these records to decide which upgrades are
 * already applied.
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
    public class UpgradeHistoryRecorder : CommandBase<UpgradeHistoryRecorder>
    {
        #region Business Properties

        /// <summary>
        /// The private setter means only the create step sets it.
        /// </summary>
        public string ConnectionString
        {
            get => ReadProperty(_connectionStringProperty);
            private set => LoadProperty(_connectionStringProperty, value);
        }

        public string UpgradeReference
        {
            get => ReadProperty(_upgradeReferenceProperty);
            set => LoadProperty(_upgradeReferenceProperty, value);
        }

        public UpgradeOutcomes UpgradeOutcome
        {
            get => ReadProperty(_upgradeOutcomeProperty);
            set => LoadProperty(_upgradeOutcomeProperty, value);
        }

        public string ExecutedBy
        {
            get => ReadProperty(_executedByProperty);
            set => LoadProperty(_executedByProperty, value);
        }

        public bool Success { get => ReadProperty(_successProperty); private set => LoadProperty(_successProperty, value); }

        #endregion

        #region Properties

        private static readonly PropertyInfo<string> _connectionStringProperty = 
            RegisterProperty<string>(c => c.ConnectionString);
        private static readonly PropertyInfo<string> _upgradeReferenceProperty = 
            RegisterProperty<string>(c => c.UpgradeReference);
        private static readonly PropertyInfo<UpgradeOutcomes> _upgradeOutcomeProperty = 
            RegisterProperty<UpgradeOutcomes>(c => c.UpgradeOutcome);
        private static readonly PropertyInfo<string> _executedByProperty = 
            RegisterProperty<string>(c => c.ExecutedBy);
        private static readonly PropertyInfo<bool> _successProperty = RegisterProperty<bool>(c => c.Success);

        #endregion
        #region Factory Methods

        /// <summary>
        /// A repository exception propagates out of this method instead of producing false;
        /// DatastoreUpgrader turns it into a warning.
        /// </summary>
        public static async Task<bool> RecordHistoryAsync(string connectionString, 
            string upgradeReference, UpgradeOutcomes upgradeOutcome)
        {
            var command =
                await DataPortal.ExecuteAsync(
                    await DataPortal.CreateAsync<UpgradeHistoryRecorder>(connectionString, 
                        upgradeReference, upgradeOutcome));

            return command.Success;
        }

        #endregion
        #region Authorisation

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(UpgradeHistoryRecorder),
                new IsInRole(AuthorizationActions.ExecuteMethod, "Users"));
        }

        #endregion
        #region Data Access

        [Create]
        [RunLocal]
        private void DataPortal_Create(string connectionString, string upgradeReference, UpgradeOutcomes upgradeOutcome)
        {
            ConnectionString = connectionString;
            UpgradeReference = upgradeReference;
            UpgradeOutcome = upgradeOutcome;
            ExecutedBy = ApplicationContext.User?.Identity?.Name;
        }


        [Execute]
        protected async Task DataPortal_ExecuteAsync([Inject] IUpgradeHistoryRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            // Only the reference, outcome, creator and time are set; UpgradeHistoryId keeps its
            // default for the repository to handle.
            var historyRecord = new UpgradeHistoryDTO();
            historyRecord.UpgradeReference = UpgradeReference;
            historyRecord.UpgradeOutcome = UpgradeOutcome;
            historyRecord.CreatedBy = ExecutedBy;
            // DateTime.Now is the local time of the machine running the execute step, not UTC.
            historyRecord.CreatedAt = DateTime.Now;

            // The connection string is handed to the repository along with the record, so the
            // write targets the given datastore.
            historyRecord = await repository.RecordHistoryAsync(ConnectionString, historyRecord);

            // Reached only when the write did not throw.
            Success = true;
        }

        #endregion
    }
}
