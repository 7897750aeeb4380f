/*
 * Carries one fieldset's stored values: its identifier, the data structure it belongs to, its
 * name, a 64-bit behaviours value, its order, and who created and last changed it and when.
 */
using System;

namespace CalneDor.Core.Design.DataAccess
{
    [Serializable]
    public class FieldsetDTO
    {
        public int FieldsetId { get; set; }

        public int DataStructureId { get; set; }

        public string FieldsetName { get; set; }

        public long FieldsetBehaviours { get; set; }

        public int Sequence { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
