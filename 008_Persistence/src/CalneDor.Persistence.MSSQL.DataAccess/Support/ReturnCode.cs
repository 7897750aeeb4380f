namespace CalneDor.Core.Attributes
{
    /// <summary>
    /// The values the stored procedures return.
    /// </summary>
    public enum ReturnCode
    {
        Success = 0,
        UnknownDatabaseError = 1,
        IncorrectRowCount = 2,
        ConcurrencyError = 3
    }
}
