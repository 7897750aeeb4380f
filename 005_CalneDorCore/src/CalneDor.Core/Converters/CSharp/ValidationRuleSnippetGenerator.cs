/*
 * Emits the validation attribute lines that go above a generated C# property: [Required],
 * [MaxLength] and [CharacterSet], each chosen by a private predicate over the Field and always
 * written in that order. Every line carries indentLevel tabs and ends with CRLF, and a field that
 * needs none yields an empty string. A required, non-audit String of length 50 at indentLevel 2
 * gives three lines, the middle one \t\t[MaxLength(50)].
 */
using CalneDor.Core.CodeGen;
using System;
using System.Text;

namespace CalneDor.Core.Converters.CSharp
{
    public static class ValidationRuleSnippetGenerator
    {
        public static string GetPropertyValidationRuleAttributesString(GenerationContext generationContext, Artefact artefact, Field field, int indentLevel)
        {
            String result = String.Empty;

            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (artefact == null)
            {
                throw new ArgumentNullException("artefact");
            }

            if (field == null)
            {
                throw new ArgumentNullException("field");
            }

            StringBuilder output = new StringBuilder();
            // PadLeft on the empty string turns it into exactly indentLevel tabs, the prefix for
            // every attribute line; a negative level throws ArgumentOutOfRangeException.
            result = result.PadLeft(indentLevel, '\t');

            if (NeedsRequiredValidation(field))
            {
                output.Append(result + "[Required]\r\n");
            }

            if (NeedsMaxLengthValidation(field))
            {
                output.Append(String.Format("{0}[MaxLength({1})]\r\n", result, field.DataLength));
            }

            if (NeedsCharacterSetValidation(field))
            {
                output.Append(result + "[CharacterSet(BuiltInRules.CharacterSet.LatinAlphanumeric)]\r\n");
            }

            return output.ToString();
        }

        /// <summary>
        /// Required is emitted only for required fields of date, time, text, Xml, Json or binary
        /// types. Numeric, bool and Guid fields never get it, whatever IsRequired says, and audit
        /// fields are not excluded here.
        /// </summary>
        private static bool NeedsRequiredValidation(Field field)
        {
            if (!field.IsRequired)
            {
                return false;
            }

            switch (field.DataType)
            {
                case DataTypes.Date:
                case DataTypes.DateTime:
                case DataTypes.DateTimeLegacy:
                case DataTypes.DateTimeSmall:
                case DataTypes.Time:
                case DataTypes.String:
                case DataTypes.FixedLengthString:
                case DataTypes.UnicodeString:
                case DataTypes.FixedLengthUnicodeString:
                case DataTypes.Xml:
                case DataTypes.Json:
                case DataTypes.Binary:
                case DataTypes.FixedLengthBinary:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Audit and unlimited-length fields are skipped. The limit written is field.DataLength,
        /// and it is applied to text, Xml, Json and binary types.
        /// </summary>
        private static bool NeedsMaxLengthValidation(Field field)
        {
            if (field.IsAudit)
            {
                return false;
            }

            if (field.IsUnlimitedLength)
            {
                return false;
            }

            switch (field.DataType)
            {
                case DataTypes.String:
                case DataTypes.FixedLengthString:
                case DataTypes.UnicodeString:
                case DataTypes.FixedLengthUnicodeString:
                case DataTypes.Xml:
                case DataTypes.Json:
                case DataTypes.Binary:
                case DataTypes.FixedLengthBinary:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Text, Xml and Json fields that are not audit fields get the Latin alphanumeric character
        /// set rule; binary types are left out, unlike in the MaxLength check.
        /// </summary>
        private static bool NeedsCharacterSetValidation(Field field)
        {
            if (field.IsAudit)
            {
                return false;
            }

            switch (field.DataType)
            {
                case DataTypes.String:
                case DataTypes.FixedLengthString:
                case DataTypes.UnicodeString:
                case DataTypes.FixedLengthUnicodeString:
                case DataTypes.Xml:
                case DataTypes.Json:
                    return true;
                default:
                    return false;
            }
        }
    }
}
