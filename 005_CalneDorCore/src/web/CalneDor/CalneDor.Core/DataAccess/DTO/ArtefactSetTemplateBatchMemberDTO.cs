/*
 * Carries one member of an artefact set template batch, naming the artefact template it produces
 * and the name template for the artefact, with flags, ordering and audit stamps. Members can be
 * nested through the parent member id and the Children list.
 */
using System;
using System.Collections.Generic;

namespace CalneDor.Core.Templating.DataAccess
{
    [Serializable]
    public class ArtefactSetTemplateBatchMemberDTO
    {
        public int ArtefactSetTemplateBatchMemberId { get; set; }

        public string ArtefactSetTemplateBatchMemberCode { get; set; }

        public int ArtefactSetTemplateBatchId { get; set; }

        public int ParentArtefactSetTemplateBatchMemberId { get; set; }

        public int ArtefactTemplateId { get; set; }

        public string ArtefactNameTemplate { get; set; }

        public bool EditDuringCreation { get; set; }

        public bool IsActive { get; set; }

        public int Sequence { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }

        /// <summary>
        /// Starts as an empty list so members can be added without a null check; the setter is
        /// private, so outside code fills this instance rather than replacing it.
        /// </summary>
        public IList<ArtefactSetTemplateBatchMemberDTO> Children { get; private set; } = new List<ArtefactSetTemplateBatchMemberDTO>();
    }
}
