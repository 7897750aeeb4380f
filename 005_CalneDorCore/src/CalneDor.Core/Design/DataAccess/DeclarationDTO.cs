/*
 * Carries one declaration record: its id, owning design version, type, text and IsNew flag, plus
 * audit values.
 */
using System;

namespace CalneDor.Core.Design.DataAccess
{
    [Serializable]
    public class DeclarationDTO
    {
        public int DeclarationId { get; set; }

        public int DesignVersionId { get; set; }

        /// <summary>
        /// DeclarationTypes is an enum type, while DeclarationTypeDTO is a separate class.
        /// </summary>
        public DeclarationTypes DeclarationType { get; set; }

        public string DeclarationText { get; set; }

        public bool IsNew { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
