/*
 * Interchange shape of one batch member, with empty-string and empty-list defaults so an object
 * built without setting a field still carries non-null values.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    internal class ArtefactSetTemplateBatchMemberV1
    {
        public string BatchMemberCode { get; set; } = string.Empty;

        public string CodeGenTemplateSourceCode { get; set; } = string.Empty;

        public string ArtefactTemplateCode { get; set; } = string.Empty;

        public string ArtefactNameOverrideTemplate { get; set; } = string.Empty;

        public bool EditDuringCreation { get; set; }

        public IList<ArtefactSetTemplateBatchMemberPropertyOverrideV1> PropertyOverrides { get; set; } = new List<ArtefactSetTemplateBatchMemberPropertyOverrideV1>();

        public int Sequence { get; set; }

        /// <summary>
        /// Members holds child members of the same type, so a batch member can nest to any depth.
        /// </summary>
        public IList<ArtefactSetTemplateBatchMemberV1> Members { get; set; } = new List<ArtefactSetTemplateBatchMemberV1>();
    }
}
