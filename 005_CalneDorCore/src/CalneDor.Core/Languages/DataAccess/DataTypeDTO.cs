using System;

namespace CalneDor.Core.Languages.DataAccess
{
    [Serializable]
    public class DataTypeDTO
    {
        public short DataTypeId { get; set; }

        public string DataTypeName { get; set; }
    }
}
