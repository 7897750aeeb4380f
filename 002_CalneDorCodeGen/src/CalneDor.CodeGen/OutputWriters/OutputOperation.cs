/*
 * Holds one write request: destination path, text content and requested encoding.
 */
using CalneDor.Core;

namespace CalneDor.CodeGen.OutputWriters
{
    public class OutputOperation
    {
        public string OutputPath { get; set; }

        public string Content { get; set; }

        public OutputEncodings OutputEncoding { get; set; }
    }
}
