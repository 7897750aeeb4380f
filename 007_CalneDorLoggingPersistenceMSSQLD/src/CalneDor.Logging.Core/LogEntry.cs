/*
 * Holds one log entry: where and by whom it was raised, a byte severity identifier, short and
 * detailed messages, a correlation identifier, when it was raised, and named properties.
 */
using System;
using System.Collections.Generic;

namespace CalneDor.Logging.Core
{
    /// <summary>
    /// One entry of the application's log.
    /// </summary>
    public class LogEntry
    {
        public string AppDomainName { get; set; }
        public byte LogSeverityId { get; set; }
        public string Message { get; set; }
        public string DetailedMessage { get; set; }
        public string UserName { get; set; }
        public string MachineName { get; set; }
        public string CorrelationIdent { get; set; }
        public DateTime RaisedAt { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new entry with no properties enumerates nothing rather
        /// than being null.
        /// </summary>
        public IEnumerable<LogEntryProperty> Properties { get; set; } = new List<LogEntryProperty>();
    }
}
