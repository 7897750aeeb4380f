/*
 * A contract for writing a batch of log entries to the store named by a connection string,
 * reporting success as a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Logging.Core.DataAccess
{
    public interface ILogEntryRepository
    {
        Task<bool> WriteLogEntriesAsync(string connectionString, IList<LogEntry> logEntries);
    }
}
