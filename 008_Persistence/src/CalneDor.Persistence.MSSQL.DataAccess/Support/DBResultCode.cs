namespace CalneDor.Persistence.MSSQL.DataAccess
{
    /// <summary>
    /// The values the stored procedures return.
    /// </summary>
    public enum DBResultCode
    {
        Success = 0,
        UnknownDatabaseError = 1,
        IncorrectRowCount = 2,
        Concurrency = 3
    }
}
