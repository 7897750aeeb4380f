/*
 * Writes a batch of log entries to SQL Server in one stored procedure call. Each entry and its
 * key/value properties become rows in two in-memory tables, linked by a Guid made per entry, and
 * are sent as table-valued parameters. Text fields are cut to fixed maximum lengths first. After
 * execution, a wrong reported row count or a nonzero return code is raised as an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Csla.Data;
using CalneDor.Logging.Core;
using CalneDor.Logging.Core.DataAccess;

namespace CalneDor.Logging.Persistence.MSSQL.DataAccess
{
    public class LogEntryRepository : ILogEntryRepository
    {
        public LogEntryRepository()
        {
        }

        /// <summary>
        /// Returns true on success and never returns false. Every failure, including a wrong row
        /// count or a nonzero return code, surfaces as an exception.
        /// </summary>
        public async Task<bool> WriteLogEntriesAsync(string connectionString, IList<LogEntry> logEntries)
        {
            using (var connectionManager = GetConnectionManager(connectionString))
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "[Logging].[spLogEntries_Insert]";
                    cmd.CommandType = CommandType.StoredProcedure;

                    AddExecuteParameters(cmd, logEntries);

                    // Output and return parameters are filled only after execution completes, so
                    // they are read after this await.
                    await cmd.ExecuteNonQueryAsync();

                    var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;

                    var rowsInserted = (int)cmd.Parameters["@RowsInserted"].Value;
                    // The count is compared only with the number of entries, not with their
                    // properties. An empty list still calls the procedure and expects 0, and three
                    // entries must report exactly 3.
                    if (rowsInserted != logEntries.Count) { throw new Exception("Incorrect number of rows inserted! Batch not written!"); }
                    if (returnValue != 0) { throw new Exception("Incorrect return value! Batch not written!"); }
                }
            }
            return true;
        }

        private void AddExecuteParameters(SqlCommand cmd, IList<LogEntry> logEntries)
        {
            var commandDataTables = GetLogEntriesAsDataTables(logEntries);
            // Passing a DataTable to AddWithValue makes a table-valued parameter. Its columns are
            // matched by position, so the column order in the Create methods below matters.
            cmd.Parameters.AddWithValue("@LogEntries", commandDataTables.LogEntriesTable);
            cmd.Parameters.AddWithValue("@LogEntryProperties", commandDataTables.LogEntryPropertiesTable);

            // Sent as 0 and overwritten by the procedure with the number of entry rows it
            // inserted.
            cmd.Parameters.AddWithValue("@RowsInserted", 0);
            cmd.Parameters["@RowsInserted"].Direction = ParameterDirection.InputOutput;

            AddReturnParameter(cmd);
        }

        private void AddReturnParameter(SqlCommand cmd)
        {
            // Captures the procedure's RETURN code. The caller treats anything other than 0 as
            // failure.
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        private LogEntryDataTables GetLogEntriesAsDataTables(IList<LogEntry> logEntries)
        {
            var dataTables = new LogEntryDataTables
            {
                LogEntriesTable = CreateEmptyLogEntriesTable(),
                LogEntryPropertiesTable = CreateEmptyLogEntryPropertiesTable()
            };

            foreach (var logEntry in logEntries)
            {
                AddLogEntryRow(dataTables, logEntry);
            }

            return dataTables;
        }

        private void AddLogEntryRow(LogEntryDataTables dataTables, LogEntry logEntry)
        {
            // A Guid made here lets property rows point to their parent entry before any database
            // key exists.
            var logEntryGuid = Guid.NewGuid();

            var row = dataTables.LogEntriesTable.NewRow();
            row["LogEntryGuid"] = logEntryGuid;
            row["AppDomainName"] = TrimToLength(logEntry.AppDomainName, 250);
            row["LogSeverityId"] = logEntry.LogSeverityId;
            row["Message"] = TrimToLength(logEntry.Message, 250);
            row["DetailedMessage"] = TrimToLength(logEntry.DetailedMessage, 4000);
            row["UserName"] = TrimToLength(logEntry.UserName, 100);
            row["MachineName"] = TrimToLength(logEntry.MachineName, 100);
            row["CorrelationIdent"] = TrimToLength(logEntry.CorrelationIdent, 128);
            row["RaisedAt"] = logEntry.RaisedAt;
            dataTables.LogEntriesTable.Rows.Add(row);

            // Properties go to the second table under the same Guid. An entry with no properties
            // adds only its own row.
            foreach (var logEntryProperty in logEntry.Properties)
            {
                AddLogEntryPropertyRow(dataTables, logEntryProperty, logEntryGuid);
            }
        }

        private void AddLogEntryPropertyRow(LogEntryDataTables dataTables, LogEntryProperty logEntryProperty, Guid logEntryGuid)
        {
            var row = dataTables.LogEntryPropertiesTable.NewRow();
            row["LogEntryGuid"] = logEntryGuid;
            row["Key"] = TrimToLength(logEntryProperty.Key, 250);
            row["Value"] = TrimToLength(logEntryProperty.Value, 4000);
            dataTables.LogEntryPropertiesTable.Rows.Add(row);
        }

        /// <summary>
        /// Null and empty both become an empty string, so these columns never hold DBNull. Longer
        /// text is cut: a 300-character message with limit 250 keeps its first 250 characters. A
        /// 10-character one is returned whole, since Min(10, 250) is 10.
        /// </summary>
        private string TrimToLength(string valueToTrim, int maxLength)
        {
            if (String.IsNullOrEmpty(valueToTrim)) { return String.Empty; }
            int length = Math.Min(valueToTrim.Length, maxLength);
            return valueToTrim.Substring(0, length);
        }

        private DataTable CreateEmptyLogEntriesTable()
        {
            var tableDefinition = new DataTable("LogEntries");
            tableDefinition.Columns.Add("LogEntryGuid", typeof(Guid));
            tableDefinition.Columns.Add("AppDomainName", typeof(String));
            tableDefinition.Columns.Add("LogSeverityId", typeof(byte));
            tableDefinition.Columns.Add("Message", typeof(String));
            tableDefinition.Columns.Add("DetailedMessage", typeof(String));
            tableDefinition.Columns.Add("UserName", typeof(String));
            tableDefinition.Columns.Add("MachineName", typeof(String));
            tableDefinition.Columns.Add("CorrelationIdent", typeof(String));
            tableDefinition.Columns.Add("RaisedAt", typeof(DateTime));
            return tableDefinition;
        }

        private DataTable CreateEmptyLogEntryPropertiesTable()
        {
            var tableDefinition = new DataTable("LogEntryProperties");
            tableDefinition.Columns.Add("LogEntryGuid", typeof(Guid));
            tableDefinition.Columns.Add("Key", typeof(String));
            tableDefinition.Columns.Add("Value", typeof(String));
            return tableDefinition;
        }

        /// <summary>
        /// The false argument tells CSLA the string is a full connection string, not a
        /// configuration name. The caller's using block disposes the manager.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager(string connectionString)
        {
            return ConnectionManager<SqlConnection>.GetManager(connectionString, false);
        }

        /// <summary>
        /// Holds the two tables built for one call, so they are filled together and passed as the
        /// two parameters.
        /// </summary>
        private class LogEntryDataTables
        {
            public DataTable LogEntriesTable { get; set; }
            public DataTable LogEntryPropertiesTable { get; set; }
        }
    }
}
