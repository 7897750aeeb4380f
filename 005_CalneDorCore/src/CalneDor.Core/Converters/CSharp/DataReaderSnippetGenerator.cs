/*
 * Produces the C# text of a typed data reader call that reads one column by name, choosing the
 * getter from the field's DataType. For a field Age of type Int and reader name dr, the text is
 * dr.GetInt32("Age").
 */
using CalneDor.Core.CodeGen;
using System;

namespace CalneDor.Core.Converters.CSharp
{
    public static class DataReaderSnippetGenerator
    {
        public static string GetDataReaderValueRetrievalCall(GenerationContext context, Field field, string dataReaderName)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (field == null)
            {
                throw new ArgumentNullException("field");
            }

            if (dataReaderName == null)
            {
                throw new ArgumentNullException("dataReaderName");
            }

            // The column name is wrapped in quotes and parentheses once here, then appended to
            // whichever getter the switch picks.
            String quotedFieldName = "(\"" + field.FieldName + "\")";

            switch (field.DataType)
            {
                case DataTypes.Bool:
                    return dataReaderName + ".GetBoolean" + quotedFieldName;
                case DataTypes.Byte:
                    return dataReaderName + ".GetByte" + quotedFieldName;
                case DataTypes.Short:
                    return dataReaderName + ".GetInt16" + quotedFieldName;
                case DataTypes.Int:
                    return dataReaderName + ".GetInt32" + quotedFieldName;
                case DataTypes.Long:
                    return dataReaderName + ".GetInt64" + quotedFieldName;
                case DataTypes.Decimal:
                    return dataReaderName + ".GetDecimal" + quotedFieldName;
                case DataTypes.Single:
                    return dataReaderName + ".GetFloat" + quotedFieldName;
                case DataTypes.Double:
                    return dataReaderName + ".GetDouble" + quotedFieldName;
                // Both currency types read through GetDecimal, the same getter as Decimal.
                case DataTypes.Money:
                case DataTypes.SmallMoney:
                    return dataReaderName + ".GetDecimal" + quotedFieldName;
                // All five date and time kinds, Date and Time included, read through GetDateTime.
                case DataTypes.DateTimeLegacy:
                case DataTypes.DateTimeSmall:
                case DataTypes.DateTime:
                case DataTypes.Date:
                case DataTypes.Time:
                    return dataReaderName + ".GetDateTime" + quotedFieldName;
                case DataTypes.String:
                case DataTypes.FixedLengthString:
                case DataTypes.UnicodeString:
                case DataTypes.FixedLengthUnicodeString:
                    return dataReaderName + ".GetString" + quotedFieldName;
                case DataTypes.Guid:
                    return dataReaderName + ".GetGuid" + quotedFieldName;
                // RowVersion and Timestamp use the untyped GetValue, so the generated expression
                // has type object.
                case DataTypes.RowVersion:
                case DataTypes.Timestamp:
                    return dataReaderName + ".GetValue" + quotedFieldName;
                // Xml is read as object through GetValue and cast to string in the generated text,
                // while Json uses GetString directly.
                case DataTypes.Xml:
                    return "(string)" + dataReaderName + ".GetValue" + quotedFieldName;
                case DataTypes.Json:
                    return dataReaderName + ".GetString" + quotedFieldName;
                // Any DataTypes value not listed, such as Binary or FixedLengthBinary, makes
                // generation fail with an ArgumentException.
                default:
                    throw new ArgumentException("DataType");
            }
        }
    }
}
