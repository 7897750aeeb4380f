/*
 * An exception with a fixed message saying the database changed an unexpected number of rows.
 */
using System;

namespace CalneDor.Persistence.MSSQL.DataAccess
{
    public class IncorrectRowCountException : Exception
    {
        public IncorrectRowCountException()
            : base("The database changed an unexpected number of rows.")
        {
        }
    }
}
