/*
 * Carries everything one export writes: the target path, the format, and the category items for
 * templates and set templates. Both item lists start empty and are filled by the bundle builder.
 */
using System;
using System.Collections.Generic;

namespace CalneDor.CodeGen.Templating.Export
{
    [Serializable]
    public class CodeGenTemplateExportBundle
    {
        #region Properties

        public string ExportFilePath { get; set; }

        public CodeGenTemplateExportFormats ExportFormat { get; set; }

        public IList<ArtefactTemplateBundleItem> ArtefactTemplateItems { get; private set; } = new List<ArtefactTemplateBundleItem>();

        public IList<ArtefactSetTemplateBundleItem> ArtefactSetTemplateItems { get; private set; } = new List<ArtefactSetTemplateBundleItem>();

        #endregion
    }
}
