/*
 * Supplies script lines to BatchListRetriever. The resource name is fixed at construction, and
 * each call reopens the stream and returns every line, in order and without line terminators, in a
 * new list.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace CalneDor.Persistence.MSSQL.DataAccess.Initialisation
{
    /// <summary>
    /// Reads the lines of an upgrade script embedded in this assembly.
    /// </summary>
    internal class EmbeddedScriptRetriever : IScriptRetriever
    {
        private readonly string _resourceName;

        public EmbeddedScriptRetriever(string resourceName)
        {
            _resourceName = resourceName;
        }

        public async Task<IEnumerable<string>> GetScriptLinesAsync()
        {
            var lines = new List<string>();
            // GetManifestResourceStream returns null for an unknown name, and the StreamReader
            // constructor then throws ArgumentNullException.
            using (var reader = new StreamReader(typeof(EmbeddedScriptRetriever).Assembly.GetManifestResourceStream(_resourceName)))
            {
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    lines.Add(line);
                }
            }

            return lines;
        }
    }
}
