/*
 * Declares an asynchronous source of script text, returned as a sequence of lines.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Persistence.MSSQL.DataAccess.Initialisation
{
    interface IScriptRetriever
    {
        Task<IEnumerable<string>> GetScriptLinesAsync();
    }
}
