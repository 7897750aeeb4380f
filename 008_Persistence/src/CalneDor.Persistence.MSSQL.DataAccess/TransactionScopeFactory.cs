using System;
using System.Transactions;

namespace CalneDor.Persistence.MSSQL.DataAccess
{
    /// <summary>
    /// A factory class to create TransactionScope instances with appropriate settings for
    /// consistenc across repository methodss.
    /// </summary>
    public static class TransactionScopeFactory
    {
        /// <summary>
        /// Create a <see cref="TransactionScope"/> for pure read only operations (that include
        /// FETCH operations) where the read option is ReadCommitted
        /// and where the transaction is suppressed (ie, not enlisted with any ambient transaction.)
        ///
        /// A 60s period of time to complete the operation is also specified.
        /// </summary>
        /// <returns>A read committed TransactionScope</returns>
        public static TransactionScope CreateSuppressedReadCommittedTransaction()
        {
            return new TransactionScope(
                TransactionScopeOption.Suppress,
                new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadCommitted,
                    Timeout = TimeSpan.FromSeconds(60) // Allows time for loading of children if required.
                },
                TransactionScopeAsyncFlowOption.Enabled);
        }
    }
}
