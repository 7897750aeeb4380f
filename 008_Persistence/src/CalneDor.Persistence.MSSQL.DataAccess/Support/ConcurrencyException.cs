/*
 * An exception with a fixed message saying the record was changed by someone else since it was
 * read.
 */
using System;

namespace CalneDor.Persistence.MSSQL.DataAccess
{
    public class ConcurrencyException : Exception
    {
        public ConcurrencyException()
            : base("The record has been changed by someone else since it was read.")
        {
        }
    }
}
