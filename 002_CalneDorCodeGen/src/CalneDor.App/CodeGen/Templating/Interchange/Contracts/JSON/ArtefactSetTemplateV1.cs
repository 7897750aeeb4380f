/*
 * Interchange shape of a whole set template, holding its properties and batches, with empty
 * strings and lists and a sequence of 1 by default.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    internal class ArtefactSetTemplateV1
    {
        public string TemplateCode { get; set; } = string.Empty;

        public string TemplateName { get; set; } = string.Empty;

        public string TemplateDescription { get; set; } = string.Empty;

        public string CategoryCode { get; set; } = string.Empty;

        /// <summary>
        /// A template object built without a sequence gets 1 here, not zero.
        /// </summary>
        public int Sequence { get; set; } = 1;

        public IList<ArtefactSetTemplatePropertyV1> Properties { get; set; } = new List<ArtefactSetTemplatePropertyV1>();

        public IList<ArtefactSetTemplateBatchV1> Batches { get; set; } = new List<ArtefactSetTemplateBatchV1>();
    }
}
