/*
 * Exception thrown when a stored procedure's return code matches none of the codes the caller
 * handles.
 */
using System;

namespace CalneDor.Persistence.MSSQL.DataAccess
{
    public class UnknownReturnValueException : Exception
    {
        public UnknownReturnValueException()
            : base("The database returned an unrecognised result.")
        {
        }
    }
}
