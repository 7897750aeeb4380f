/*
 * Splits a script, fetched line by line from an IScriptRetriever, into batches at lines that hold
 * only GO in any letter case, with optional whitespace around it. Each Batch keeps its text and
 * the 1-based number of its first non-blank line, and whitespace-only batches are dropped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace CalneDor.Persistence.MSSQL.DataAccess.Initialisation
{
    [Serializable]
    internal class BatchListRetriever
    {
        private readonly IScriptRetriever _scriptRetriever;

        private readonly Regex _separatorRegex =
            new Regex("^\\s*GO\\s*$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public BatchListRetriever(IScriptRetriever scriptRetriever)
        {
            _scriptRetriever = scriptRetriever;
        }

        internal async Task<IReadOnlyList<Batch>> GetBatchListAsync()
        {
            var currentLineNumber = 0;
            var batchStartLineNumber = 0;
            var batchTextBuilder = new StringBuilder();
            var batchList = new List<Batch>();
            foreach (var currentLine in await _scriptRetriever.GetScriptLinesAsync())
            {
                currentLineNumber += 1;
                if (IsBatchSeparator(currentLine))
                {
                    // A separator with only whitespace before it produces no batch; the builder
                    // keeps those blank lines, and the next batch continues after them.
                    if (string.IsNullOrWhiteSpace(batchTextBuilder.ToString())) continue;
                    var batch = new Batch();
                    batch.LineNumber = batchStartLineNumber;
                    batch.BatchText = batchTextBuilder.ToString();
                    batchList.Add(batch);
                    batchTextBuilder = new StringBuilder();
                    batchStartLineNumber = 0;
                }
                else
                {
                    if (batchStartLineNumber < 1 && !string.IsNullOrWhiteSpace(currentLine))
                        batchStartLineNumber = currentLineNumber;
                    batchTextBuilder.AppendLine(currentLine);
                }
            }
            // Text after the last separator, or a whole script with no GO, becomes the final
            // batch.
            if (!string.IsNullOrWhiteSpace(batchTextBuilder.ToString()))
            {
                var batch = new Batch();
                batch.LineNumber = batchStartLineNumber;
                batch.BatchText = batchTextBuilder.ToString();
                batchList.Add(batch);
            }
            return batchList;
        }

        private bool IsBatchSeparator(string scriptLine)
        {
            return _separatorRegex.IsMatch(scriptLine);
        }
    }
}
