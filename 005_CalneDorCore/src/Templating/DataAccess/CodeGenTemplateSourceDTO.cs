/*
 * Carries one source of code generation templates: a short source type identifier, a code and a
 * name, a path and a sub-path, when the source was last modified, whether it is enabled, and who
 * created and last changed the record and when.
 */
using System;

namespace CalneDor.Core.Templating.DataAccess
{
    [Serializable]
    public class CodeGenTemplateSourceDTO
    {
        public int CodeGenTemplateSourceId { get; set; }

        public short CodeGenTemplateSourceTypeId { get; set; }

        public string CodeGenTemplateSourceCode { get; set; }

        public string SourceName { get; set; }

        public string SourcePath { get; set; }

        public string SourceSubPath { get; set; }

        public DateTime SourceLastModifiedAt { get; set; }

        public bool IsEnabled { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
