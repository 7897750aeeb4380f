/*
 * Input to an export: the target file path, which validation requires; the format, which defaults
 * to ZipFileV1; and the ids of templates and set templates to include, both lists starting empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using CalneDor.Validation.Core;

namespace CalneDor.CodeGen.Templating.Export
{
    [Serializable]
    public class CodeGenTemplateExportParameters
    {
        #region Properties

        [Required, CharacterSet("FullFilePath")]
        public string ExportFilePath { get; set; }

        public CodeGenTemplateExportFormats ExportFormat { get; set; } = CodeGenTemplateExportFormats.ZipFileV1;

        public IList<int> ArtefactTemplateIds { get; private set; } = new List<int>();

        public IList<int> ArtefactSetTemplateIds { get; private set; } = new List<int>();

        #endregion
    }
}
