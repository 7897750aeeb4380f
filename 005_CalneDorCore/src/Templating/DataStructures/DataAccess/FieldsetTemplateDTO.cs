/*
 * Carries one fieldset template of a data structure template. Where FieldsetDTO holds a name, this
 * holds a naming template, along with the same 64-bit behaviours value, an order and audit stamps.
 */
using System;

namespace CalneDor.Core.Templating.DataStructures.DataAccess
{
    [Serializable]
    public class FieldsetTemplateDTO
    {
        public int FieldsetTemplateId { get; set; }

        public int DataStructureTemplateId { get; set; }

        public string FieldsetNamingTemplate { get; set; }

        public long FieldsetBehaviours { get; set; }

        public int Sequence { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
