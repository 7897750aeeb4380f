namespace CalneDor.Logging.Core
{
    /// <summary>
    /// A named value recorded with a log entry.
    /// </summary>
    public class LogEntryProperty
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
