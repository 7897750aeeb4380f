/*
 * Carries one declaration type row: a short id, a code and a name, plus created and updated audit
 * values.
 */
using System;

namespace CalneDor.Core.Design.DataAccess
{
    [Serializable]
    public class DeclarationTypeDTO
    {
        /// <summary>
        /// The id is a short, not an int.
        /// </summary>
        public short DeclarationTypeId { get; set; }

        public string DeclarationTypeCode { get; set; }

        public string DeclarationTypeName { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
