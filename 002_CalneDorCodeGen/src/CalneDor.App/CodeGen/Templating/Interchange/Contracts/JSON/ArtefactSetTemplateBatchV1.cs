/*
 * Interchange shape of a batch, holding batch flags, a sequence and a list of top-level members,
 * with empty defaults for strings and lists.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    internal class ArtefactSetTemplateBatchV1
    {
        public string BatchCode { get; set; } = string.Empty;

        public string BatchName { get; set; } = string.Empty;

        public string BatchDescription { get; set; } = string.Empty;

        public bool RequiresParent { get; set; }

        public bool RequiresDataStructure { get; set; }

        public int Sequence { get; set; }

        /// <summary>
        /// Only top-level members sit here; deeper ones hang off each member's own Members list.
        /// </summary>
        public IList<ArtefactSetTemplateBatchMemberV1> Members { get; set; } = new List<ArtefactSetTemplateBatchMemberV1>();
    }
}
