/*
 * Outcome of an export plus any failure messages; Failures starts empty and callers append to it.
 */
using System.Collections.Generic;

namespace CalneDor.CodeGen.Templating.Export
{
    public class CodeGenTemplateExportResults
    {
        #region Properties

        public CodeGenTemplateExportOutcomes Outcome { get; set; }

        public IList<string> Failures { get; private set; } = new List<string>();

        #endregion
    }
}
