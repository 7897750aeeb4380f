/*
 * Pairs a language with a data type, whose identifiers match those of LanguageDTO and DataTypeDTO,
 * giving templates for naming the type and its size, a maximum size, and a separate template for
 * sizes named excessive.
 */
using System;

namespace CalneDor.Core.Languages.DataAccess
{
    [Serializable]
    public class DataTypeConversionDTO
    {
        public int DataTypeConversionId { get; set; }

        public int LanguageId { get; set; }

        public short DataTypeId { get; set; }

        public string DataTypeNamingTemplate { get; set; }

        public string DataSizeNamingTemplate { get; set; }

        public int MaxSize { get; set; }

        public string ExcessiveDataSizeNamingTemplate { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
