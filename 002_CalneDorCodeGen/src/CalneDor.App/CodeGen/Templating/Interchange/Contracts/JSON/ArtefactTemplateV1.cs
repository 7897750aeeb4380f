/*
 * Interchange shape of an artefact template, carrying naming, output and language settings plus
 * lists of properties and helpers, with several non-empty defaults.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    internal class ArtefactTemplateV1
    {
        public string TemplateCode { get; set; }

        public string TemplateName { get; set; }

        public string TemplateDescription { get; set; }

        public string TemplateCategoryCode { get; set; }

        public string TemplatePath { get; set; }

        /// <summary>
        /// Unset type and language codes fall back to ITEM and CSHARP.
        /// </summary>
        public string ArtefactTypeCode { get; set; } = "ITEM";

        public bool RequiresDataStructure { get; set; }

        public string PrimaryLanguageCode { get; set; } = "CSHARP";

        /// <summary>
        /// The name and output name defaults are placeholder templates, the second appending .cs to
        /// the artefact name.
        /// </summary>
        public string ArtefactNameTemplate { get; set; } = "{{dataStructureName}}";

        public string ArtefactSummaryTemplate { get; set; } = "";

        public string OutputNameTemplate { get; set; } = "{{artefactName}}.cs";

        /// <summary>
        /// Sequence defaults to 1 and DefaultIsEnabled to true, so an unset template starts
        /// enabled.
        /// </summary>
        public string OutputEncodingCode { get; set; } = "UTF16LittleEndianBOM";

        public int Sequence { get; set; } = 1;

        public bool DefaultIsEnabled { get; set; } = true;

        public IList<ArtefactTemplatePropertyV1> Properties { get; set; } = new List<ArtefactTemplatePropertyV1>();

        public IList<ArtefactTemplateHelperV1> Helpers { get; set; } = new List<ArtefactTemplateHelperV1>();
    }
}
