/*
 * Serializable data carrier for one field of a data structure. It holds the field's name, data
 * type id, length settings, default value, special-behaviour value, required flag, ordering
 * sequence and audit stamps.
 */
using System;
namespace CalneDor.Core.Design.DataAccess
{
    [Serializable()]
    public class FieldDTO
    {
        public int FieldId { get; set; }
        public int DataStructureId { get; set; }
        public string FieldName { get; set; }
        public short DataTypeId { get; set; }
        public bool IsUnlimitedLength { get; set; }
        public int DataLength { get; set; }
        public string DefaultValue { get; set; }
        public int SpecialBehaviours { get; set; }
        public bool IsRequired { get; set; }
        public int Sequence { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string UpdatedBy { get; set; }
    }
}
