/*
 * Carries one risk recorded against a design version: a title, what the risk is, how it is
 * mitigated, and its order among that version's risks, plus who created and last changed it and
 * when.
 */
using System;

namespace CalneDor.Core.Design.DataAccess
{
    [Serializable]
    public class RiskDeclarationDTO
    {
        public int RiskDeclarationId { get; set; }

        public int DesignVersionId { get; set; }

        public string RiskTitle { get; set; }

        public string RiskDescription { get; set; }

        public string MitigationDescription { get; set; }

        public int Sequence { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
