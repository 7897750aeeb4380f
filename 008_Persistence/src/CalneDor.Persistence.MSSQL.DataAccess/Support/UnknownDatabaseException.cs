/*
 * Exception thrown when a stored procedure reports its generic database-failure return code.
 */
using System;

namespace CalneDor.Persistence.MSSQL.DataAccess
{
    public class UnknownDatabaseException : Exception
    {
        public UnknownDatabaseException()
            : base("An unknown error occurred in the database.")
        {
        }
    }
}
